using UnityEngine;

/// <summary>
/// Applies the controller's stored input in physics steps through the Rigidbody.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class PlayerMotor : MonoBehaviour {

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
    void FixedUpdate() {
        // Don't do methods if the player has a free cursor
        if (PlayerController.cursorIsFree == true)
        {
            return;
        }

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
            // Moves by velocity times the physics step, for example 15 * 0.02 = 0.3 units.
            rigidBody.MovePosition(rigidBody.position + velocity * Time.fixedDeltaTime);
        }

        if(jumpForce != Vector3.zero){
            // The force is applied on each physics step while set; PlayerController clears it the
            // next frame.
            rigidBody.AddForce(jumpForce);
        }
    }

    // Perform rotational player force on rigid boy
    void PerformRotation(){
        rigidBody.MoveRotation(rigidBody.rotation * Quaternion.Euler(rotation));

        if(playerCam != null){
            // Pitch builds up from each frame's input and is subtracted so upward mouse movement
            // looks up.
            currCameraRotationX -= cameraRotationX;
            // Keeps pitch between -85 and 85 degrees.
            currCameraRotationX = Mathf.Clamp(currCameraRotationX, -cameraRotationRestriction, cameraRotationRestriction);

            playerCam.transform.localEulerAngles = new Vector3(currCameraRotationX, 0, 0);
        }
    }

    public void HandleJump(Vector3 jumpForce){
        this.jumpForce = jumpForce;
    }
}
