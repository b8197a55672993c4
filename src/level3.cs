/*
 * Draws level 3's GUI box each GUI pass: static kill, health and double-power values, the reward,
 * then a Java snippet posed as a question.
 */
using UnityEngine;

public class level3 : MonoBehaviour {

    void OnGUI()
    {
        GUI.Box(new Rect(10, 10, 250, 250), "Kills: " + SpawnManager.killCount + " HP: " +
            PlayerController.healthPoints + " 2xPOW: " + PlayerController.hasDoublePower + "\n\nLevel 3: Cup of JAVA\n" +
            "Reward: Sniper Rifle\n\n\n\n\n\n\n\n\nint[] ar = new int[3];\nar[1] = 2; ar[2] = 1;\nar[3] = ar[1] + ar[2]\n"
            +"What is the result of this Java code?"
           );

    }
}
