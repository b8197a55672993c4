/*
 * Drives an enemy that plays its alive animation each frame until its health reaches zero, then
 * counts one kill, switches the animator to the death state, plays its sound and destroys itself
 * after 1.5 seconds. Each frame it also hands a velocity and a yaw rotation to the required
 * AIMotor, which applies them in its physics step. Both move inputs stay zero, so the velocity
 * passed is zero, while yaw follows the mouse axis scaled by mouseSensitivity.
 */
using UnityEngine;

[RequireComponent(typeof(AIMotor))]
public class AI_Enemies : MonoBehaviour {

    [SerializeField]
    private float speed = 10f;

    [SerializeField]
    private float mouseSensitivity = 3f;

    [SerializeField]
    private float jumpForce = 15000f;

    public Animator anim;
    public float healthPoints = 50f;

    private AIMotor aiMotor;
    private bool init = false;
    private float count = 0;

    public AudioSource sound;

    private bool stopAnim;

    // Use this for initialization
    void Start()
    {
        aiMotor = GetComponent<AIMotor>();
        anim = GetComponent<Animator>();
        stopAnim = false;
    }

    // Update is called once per frame
    void Update()
    {
        float _xMov = 0f;
        float _zMov = 0f;
        if (init == false) { 
            count = Random.Range(0f, 100f);
            init = true;
        }
        // Alive only, so the death state set below is kept.
        if (stopAnim == false) { anim.SetInteger("Anim State", 1); }

        // This block runs on one frame only because it sets stopAnim, so later frames skip both
        // the alive state above and this death block while the object waits out its destroy delay.
        if (healthPoints <= 0 && stopAnim == false)
        {
            if (stopAnim == false) {
                stopAnim = true;
                SpawnManager.killCount++;
            }

            anim.SetBool("IsDead", true);
            anim.SetInteger("Anim State", 5);
            sound.PlayOneShot(sound.clip);
            Destroy(gameObject, 1.5f);

        }

        Vector3 _movHorizontal = transform.right * _xMov;
        Vector3 _movVertical = transform.forward * _zMov;

        Vector3 _velocity = (_movHorizontal + _movVertical).normalized * speed;

        // Applying velocity
        aiMotor.Move(_velocity);

        // Rotation calc (turning around)
        float _yRot = Input.GetAxisRaw("Mouse X");

        Vector3 _rotation = new Vector3(0f, _yRot, 0f) * mouseSensitivity;

        // Applying rotation
        aiMotor.Rotate(_rotation);

        // Camera rotation calc (top/down)
        float _xRot = Input.GetAxisRaw("Mouse Y");

        Vector3 _cameraRotation = new Vector3(_xRot, 0f, 0f) * mouseSensitivity;

    }
}
