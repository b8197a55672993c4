/*
 * Moves a tank toward the object tagged player while its health stays above zero, turning with a
 * Slerp factor of 3 times the frame time and advancing 3 units per second along its own forward
 * axis. At zero health the death branch runs every frame until removal, scheduling destruction
 * after 1.5 seconds, and the stopAnim flag limits it to one counted kill.
 */
using UnityEngine;

public class followPlayerTank : MonoBehaviour {

    public Transform Player
    {
        get { return player; }
        set { player = value; }
    }

    Transform player = null;

    public Animator anim;

    private float f_RotSpeed = 3.0f;
    private float f_MoveSpeed = 3.0f;

    private bool isDead = false;
    public float healthPoints = 200f;
    private bool stopAnim = false;


    // Use this for initialization
    void Start() {
        stopAnim = false;
        Player = GameObject.FindGameObjectWithTag("player").transform;
        isDead = false;
    }

    // Update is called once per frame
    void Update() {

        if (healthPoints > 0) { 
            transform.rotation = Quaternion.Slerp(transform.rotation,
            Quaternion.LookRotation(Player.position - transform.position), f_RotSpeed * Time.deltaTime);
            transform.position += transform.forward * f_MoveSpeed * Time.deltaTime;
        }
        else
        {
            if (stopAnim == false) { 
                stopAnim = true;
                SpawnManager.killCount++;
            }

            Destroy(gameObject, 1.5f);

        }
    }
}
