/*
 * Drives a CharacterController from keyboard input: forward and back along the facing, turning
 * from the horizontal axis, Space setting upward speed, and gravity reducing vertical speed each
 * frame before Move.
 */
using UnityEngine;

public class FlightControllerManager : MonoBehaviour
{
    public float speed;
    public float rotateSpeed;
    public float jumpSpeed;
    public float gravity;
    private CharacterController characterController;
    private Vector3 moveDirection = Vector3.zero;
    private int jumps;
    private bool Fly;

    // Start is called before the first frame update
    void Start()
    {
        // Start overwrites these four fields, so values set in the Inspector do not survive.
        speed = 6f;
        rotateSpeed = 6f;
        jumpSpeed = 8f;
        gravity = 20f;
        characterController = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        // Fly is cleared every frame and nothing here sets it true, so only isGrounded chooses the
        // branch.
        Fly = false;

        if (characterController.isGrounded && !Fly)
        {
            // On the ground y starts at 0, and gravity below makes it slightly negative, which
            // keeps the controller pressed down onto the ground.
            moveDirection = new Vector3(0, 0, Input.GetAxis("Vertical"));
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= speed;
            Debug.Log("grounded");
        }
        else
        {
            // In the air the previous vertical speed carries over, so gravity keeps accumulating;
            // only x and z are scaled by speed, and raw input makes forward speed jump straight to
            // plus or minus speed.
            moveDirection = new Vector3(0, moveDirection.y, Input.GetAxisRaw("Vertical"));
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection.x *= speed;
            moveDirection.z *= speed;
        }

        if (Input.GetKey(KeyCode.Space))
        {
            moveDirection.y = jumpSpeed;
        }

        // Raw input turns rotateSpeed degrees per frame.
        transform.Rotate(0, Input.GetAxisRaw("Horizontal") * rotateSpeed, 0);
        // E.g. holding Space at 50 fps: y is 8, minus 20 × 0.02 leaves 7.6, so Move lifts 0.152
        // units that frame.
        moveDirection.y -= gravity * Time.deltaTime;
        characterController.Move(moveDirection * Time.deltaTime);
    }
}
