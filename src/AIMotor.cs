using UnityEngine;

/// <summary>
/// Moves a Rigidbody through physics steps; Move, Rotate, RotateCamera and HandleJump only store
/// values that FixedUpdate applies.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class AIMotor : MonoBehaviour {

    [SerializeField]
    private Camera playerCam;

    private Rigidbody rigidBody;
    private float cameraRotationX = 0f;
    private float currCameraRotationX = 0;

    [SerializeField]
    private float cameraRotationRestriction = 85.0f;

    private Vector3 velocity = Vector3.zero;
    private Vector3 rotation = Vector3.zero;

    private Vector3 jumpForce = Vector3.zero;

    // Use this for initialization
    void Start () {
        rigidBody = GetComponent<Rigidbody>();
    }

    // Update is executed before fixed update. Fixed update is where we want to apply any physics mush
    // Unlike the player motor, this runs regardless of the cursor state
    void FixedUpdate() {

        PerformMovement();
        PerformRotation();
    }

    // Gets a move vector. Basically setter for velocity
    public void Move(Vector3 velocity) {
            this.velocity = velocity;
    }

    // Gets a rotational vector. Basically setter for rotational vector
    public void Rotate(Vector3 rotation) {
        this.rotation = rotation;
    }

    // Getter and setter for camera rotation.
    public void RotateCamera(float cameraRotation){
        cameraRotationX = cameraRotation;
    }


    // What our velocity does.  Times vel vector with deltatime to transform distance/time back in to just distance
    // Position of player is stored in rigidbody of player.   (There is a position variable, accessible as rigidBody.position)
    void PerformMovement(){
        if(velocity != Vector3.zero){
            // Velocity is in units per second; for example 10 * 0.02 s moves 0.2 units per physics
            // step.
            rigidBody.MovePosition(rigidBody.position + velocity * Time.fixedDeltaTime);
        }

        if(jumpForce != Vector3.zero){
            Debug.Log("We have some jumping to do :" + (jumpForce * Time.fixedDeltaTime).ToString());
            // The stored force is added on every physics step until HandleJump sets it back to
            // zero.
            rigidBody.AddForce(jumpForce);
        }
    }

    // Perform rotational player force on rigid boy
    void PerformRotation(){
        // Rotation is applied as a relative turn each physics step, so a held value keeps turning.
        rigidBody.MoveRotation(rigidBody.rotation * Quaternion.Euler(rotation));

        if(playerCam != null){
            // Subtracting makes positive Mouse Y tilt the camera up, since positive X euler angles
            // point it down.
            currCameraRotationX -= cameraRotationX;
            // Keeps the camera pitch within ±85 degrees by default, so it cannot flip over.
            currCameraRotationX = Mathf.Clamp(currCameraRotationX, -cameraRotationRestriction, cameraRotationRestriction);

            playerCam.transform.localEulerAngles = new Vector3(currCameraRotationX, 0, 0);
        }
    }

    public void HandleJump(Vector3 jumpForce){
        this.jumpForce = jumpForce;
    }
}
