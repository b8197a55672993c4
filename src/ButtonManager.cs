/*
 * Menu button handlers: GameOver and Main Menu scenes show and unlock the cursor for clicking, a
 * new game resets the weapon unlock position to 1 and loads the named scene, and exit quits the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Scene scene = SceneManager.GetActiveScene();
        if(scene.name == "GameOver" || scene.name == "Main Menu"){
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }

	
	}

    public void newGameButton (string newGameLevel) {
        WeaponManager.posInUnlockArr = 1;
        Debug.Log("Clicked New Game");

        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.None;


        SceneManager.LoadScene(newGameLevel);
    }



    public void exitGame () {
        Debug.Log("Clicked");
        Application.Quit();
    }

}
