/*
 * Draws level 4's GUI box each GUI pass: static kill, health and double-power values and a
 * high-score prompt, with no puzzle.
 */
using UnityEngine;

public class level4 : MonoBehaviour {

    void OnGUI()
    {
        GUI.Box(new Rect(10, 10, 250, 250), "Kills: " + SpawnManager.killCount + " HP: " +
            PlayerController.healthPoints + " 2xPOW: " + PlayerController.hasDoublePower + "\n\nLevel 4: Save The World!\n\n\n\n\n\n\n\n\n\n\n" +
            " Can you beat the High Score!?"
           );

    }
}
