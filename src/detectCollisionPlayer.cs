/*
 * Applies collision effects to the player: enemies cost 10 health and set that enemy's animator to
 * state 4, tanks cost 40, health packs restore 25 up to 150, and double-power pickups enable the
 * boost, with pickups destroyed on contact. After any collision, health at zero or below is reset
 * to 100, so the static value starts fresh, and the GameOver scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class detectCollisionPlayer : MonoBehaviour {

    public AudioSource sound;


    void OnCollisionEnter(Collision collision){

        if (collision.gameObject.tag == "enemy")
        {
            sound.PlayOneShot(sound.clip);
            PlayerController.healthPoints -= 10;
            collision.gameObject.GetComponent<followPlayer>().getAnim().SetInteger("Anim State", 4);

        }

        if (collision.gameObject.tag == "tank")
        {
            sound.PlayOneShot(sound.clip);
            PlayerController.healthPoints -= 40;

        }

        if(collision.gameObject.tag == "health"){
            PlayerController.healthPoints += 25;
            if(PlayerController.healthPoints > 150){
                PlayerController.healthPoints = 150;
            }
            Destroy(collision.gameObject);
        }

        if(collision.gameObject.tag == "doublepower"){
            PlayerController.hasDoublePower = true;
            Destroy(collision.gameObject);
        }

        if(PlayerController.healthPoints <= 0){
            PlayerController.healthPoints = 100;
            SceneManager.LoadScene("GameOver");
        }
    }
}
