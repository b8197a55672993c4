/*
 * Answer handlers: a right answer clears the free-cursor flag, moves the weapon unlock position up
 * one and loads the named scene, while a wrong one relocks the cursor and costs 50 health.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour {

    public void loadScene (string sceneName){
        PlayerController.cursorIsFree = false;
        //Someone beat the level, thus they deserve the reward weapon
        WeaponManager.posInUnlockArr++;
        SceneManager.LoadScene(sceneName);
    }

    public void HandleWrongAnswer (){
        PlayerController.cursorIsFree = false;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        PlayerController.healthPoints -= 50;
    }

}
