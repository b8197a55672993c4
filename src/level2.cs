/*
 * Draws level 2's GUI box each GUI pass: static kill, health and double-power values, reward, then
 * the binary puzzle.
 */
using UnityEngine;

public class level2 : MonoBehaviour {

    void OnGUI()
    {
        GUI.Box(new Rect(10, 10, 250, 250), "Kills: " + SpawnManager.killCount + " HP: " +
            PlayerController.healthPoints + " 2xPOW: " + PlayerController.hasDoublePower + "\n\nLevel 2: Human Computer\n"
            +
            "Reward: Heavy Rifle\n\n\n\n\n\n\n\n\nCipher Text:\n01001101\n01000001\n01000100"
           );

    }
}
