/*
 * Draws level 1's GUI box every GUI pass, showing static kill, health and double-power values
 * above the puzzle text.
 */
using UnityEngine;

public class cipherCrack : MonoBehaviour {

    void OnGUI()
    {
        GUI.Box(new Rect(10, 10, 250, 225), "Kills: " + SpawnManager.killCount + " HP: " +
            PlayerController.healthPoints + " 2xPOW: " + PlayerController.hasDoublePower + "\n\nLevel 1: Crack the Cipher\n" +
            "Reward: Assault Rifle\n\n\n\n\n\n\n\n\nCipher Text: " + "PDGKDFNV"
           );

    }
}
