/*
 * Damage handler for a projectile: on contact it reads the damage of the weapon held by the object
 * tagged player, doubles it while the player's double power is active, and subtracts it from an
 * enemy, tank or pickup it strikes. Enemies and tanks remove the projectile on hit, while pickups
 * keep it but explode into a particle effect, itself removed after 3 seconds, once their health
 * falls to zero or below.
 */
using UnityEngine;

public class DetectCollision : MonoBehaviour {

    void OnCollisionEnter(Collision collision){

        // Read on every collision, tagged or not; e.g. a 100-damage weapon under double power
        // deals 200.
        float damageValue = GameObject.FindGameObjectWithTag("player").GetComponent<WeaponManager>().getCurrentWeapon().damage;

        if (PlayerController.hasDoublePower)
        {
            damageValue *= 2;
        }
        Debug.Log("Damage is: " + damageValue.ToString());

        if (collision.gameObject.tag == "enemy" ){
            Debug.Log("Enemy Hit");
            collision.gameObject.GetComponent<followPlayer>().healthPoints -= damageValue;
            Debug.Log("Health: " + collision.gameObject.GetComponent<followPlayer>().healthPoints);

            Destroy(gameObject);
        }


        if (collision.gameObject.tag == "tank")
        {
            Debug.Log("Enemy Hit");
            collision.gameObject.GetComponent<followPlayerTank>().healthPoints -= damageValue;
            Debug.Log("Health: " + collision.gameObject.GetComponent<followPlayerTank>().healthPoints);

            Destroy(gameObject);
        }

        if (collision.gameObject.tag == "health" || collision.gameObject.tag == "doublepower")
        {
            collision.gameObject.GetComponent<HealthPackPoints>().health -= damageValue;
            Debug.Log("Health pack health: " + collision.gameObject.GetComponent<HealthPackPoints>().health);

            if(collision.gameObject.GetComponent<HealthPackPoints>().health <= 0.0f){
                GameObject boom = Instantiate<GameObject>(collision.gameObject.GetComponent<HealthPackPoints>().explosion, 
                collision.gameObject.GetComponent<HealthPackPoints>().explodeSpot.position, collision.gameObject.GetComponent<HealthPackPoints>().explodeSpot.rotation);
                Destroy(boom, 3f);
                Destroy(collision.gameObject);
            }
        }
         
    }
}
