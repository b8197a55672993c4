using UnityEngine;

/// <summary>
/// Chases whatever is tagged "player", turning and moving toward it each frame while health is
/// above zero.
/// </summary>
public class followPlayer : MonoBehaviour {
    
    Transform player = null;

    public Animator anim;
    public float healthPoints = 50f;
    public AudioSource sound;

    private bool stopAnim = false;


    private float f_RotSpeed = 3.0f;
    private float f_MoveSpeed = 3.0f;

    private bool isDead = false;

    public Animator getAnim(){
        return anim;
    }

    // Use this for initialization
    void Start() {
        // Start needs an object tagged "player" in the scene, or this lookup fails.
        player = GameObject.FindGameObjectWithTag("player").transform;
        anim = GetComponent<Animator>();
        anim.SetInteger("Anim State", 1);
        stopAnim = false;
        isDead = false;

    }
	
	// Update is called once per frame
	void Update () {

        if (healthPoints > 0) { 
            transform.rotation = Quaternion.Slerp(transform.rotation,
            Quaternion.LookRotation(player.position - transform.position), f_RotSpeed * Time.deltaTime);
            // Moves 3 units per second along its own forward direction.
            transform.position += transform.forward * f_MoveSpeed * Time.deltaTime;
        }
        else
        {
            // Death code repeats every frame until destruction; this flag limits the kill count and
            // the death sound to one per enemy.
            if (stopAnim == false) {
                stopAnim = true;
                SpawnManager.killCount++;
                sound.PlayOneShot(sound.clip);
            }
            //Death stuff
            anim.SetBool("IsDead", true);
            anim.SetInteger("Anim State", 5);
            // Waits 1.5 seconds so the death animation can play first.
            Destroy(gameObject, 1.5f);

        }

    }
}
