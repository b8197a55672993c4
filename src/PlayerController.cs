/*
 * Reads keyboard and mouse input each frame and turns it into movement, yaw, camera pitch and jump
 * requests that the required PlayerMotor applies in its physics step. It also owns static state
 * other scripts read and write: player health, the free-cursor flag and the double-power timer. P
 * toggles time scale between 1 and 0 while showing or hiding objects tagged showonpause, and
 * Escape toggles the cursor lock.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
[RequireComponent(typeof(PlayerMotor))]

public class PlayerController : MonoBehaviour{

    public static bool cursorIsFree = false;

    [SerializeField]
    private float speed = 10.0f;

    [SerializeField]
    private float mouseSensitivity = 3.0f;

    [SerializeField]
    private float jumpForce = 300f;

    public float sprintMultiplier = 1.5f;
    /// <summary>
    /// Static, so it is shared with the damage, pickup and answer scripts and keeps its value
    /// across scene loads.
    /// </summary>
    public static int healthPoints = 100;
    private bool isSprinting = false;

    public static bool hasDoublePower = false;
    public static int doublePowerTime = 0;


    private PlayerMotor playerMotor;
    private SphereCollider playerCollider;
    private GameObject[] pauseObjects;

    void Start(){
        Cursor.lockState = CursorLockMode.Locked;
        playerMotor = GetComponent<PlayerMotor>();
        playerCollider = GetComponent<SphereCollider>();
        pauseObjects = GameObject.FindGameObjectsWithTag("showonpause");
        hidePaused();
    }

    //Run per frame
    void Update(){

        //Make power boost last for 10 seconds
        if(hasDoublePower){
            // Counts frames, not seconds: 600 frames is 10 seconds only at 60 frames per second.
            doublePowerTime++;
            if((doublePowerTime % 600) == 0){
                //10 seconds have passed
                doublePowerTime = 0;
                hasDoublePower = false;
                
            }
        }

        if(Input.GetKeyDown(KeyCode.P)){
            // A time scale other than exactly 1 or 0 makes P do nothing.
            if(Time.timeScale == 1){
                Time.timeScale = 0;
                showPaused();
            }else if(Time.timeScale == 0){
                Time.timeScale = 1;
                hidePaused();
            }
        }

        if (Input.GetKeyDown("escape"))
        {
            // Unlock lock free the cursor
            if (cursorIsFree == false)
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
                cursorIsFree = true;
            }
            // Lock the cursor
            else if (cursorIsFree == true)
            {
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
                cursorIsFree = false;
            }
        }

        // Calculate Movement velocity as 3DVector

        float _xMov = Input.GetAxisRaw("Horizontal");
        float _zMov = Input.GetAxisRaw("Vertical");

        Vector3 _movHorizontal = transform.right * _xMov;
        Vector3 _movVertical = transform.forward * _zMov;

        // Normalized to avoid faster diagonal speeds
        Vector3 _velocity = (_movHorizontal + _movVertical).normalized * speed;

        // Sprint Function
        if (Input.GetKeyUp(KeyCode.LeftShift))
        {
            isSprinting = false;
        }

        // Sprint starts on the frame Shift goes down and lasts until the release frame; e.g. speed
        // 10 times 1.5 gives 15 units per second.
        if (Input.GetKeyDown(KeyCode.LeftShift) || (isSprinting))
        {
            _velocity = _velocity * sprintMultiplier;
            isSprinting = true;
        }
    
        // Applying velocity
        playerMotor.Move(_velocity);


        // Rotation calc (turning around)

        float _yRot = Input.GetAxisRaw("Mouse X");

        Vector3 _rotation = new Vector3(0f, _yRot, 0f) * mouseSensitivity;

        // Applying rotation
        playerMotor.Rotate(_rotation);

        // Camera rotation calc (top/down)

        float _xRot = Input.GetAxisRaw("Mouse Y");

        // Sent as a per-frame delta that the motor subtracts from its clamped pitch, so moving the
        // mouse up tilts the camera up.
        float _cameraRotationX = _xRot * mouseSensitivity;

        playerMotor.RotateCamera(_cameraRotationX);

        // Reset each frame so a force is sent only on the frame jump is pressed.
        Vector3 _jumpForce = Vector3.zero;

        //Jump Function, from the ground only
        if(Input.GetButtonDown("Jump") && playerIsGrounded()){
            _jumpForce = Vector3.up * jumpForce;
        }

        playerMotor.HandleJump(_jumpForce);

    }//End of void update

    public void showPaused()
    {
        foreach (GameObject g in pauseObjects)
        {
            g.SetActive(true);
        }
    }

    public void hidePaused()
    {
        foreach (GameObject g in pauseObjects)
        {
            g.SetActive(false);
        }
    }

    bool playerIsGrounded(){
        // The ray reaches half the collider height plus 0.25 below the object's position, e.g.
        // 0.75 for a radius 0.5 sphere.
        float my_halfHeight = playerCollider.bounds.extents.y;
        return (Physics.Raycast(transform.position, Vector3.down, my_halfHeight + 0.25f));
    }
}
