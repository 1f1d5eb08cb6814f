/*
 * Moves a character each frame from the Vertical and Horizontal axes, lifts it while Space is
 * held, and lowers it by a fixed step when its CharacterController is not grounded.
 */
using UnityEngine;

public class Flight : MonoBehaviour
{
    public float speed = 10;
    public float rotationSpeed = 100;

    private Animator anim;
    private CharacterController characterController_GroundDetector;

    void Start()
    {
        anim = this.GetComponent<Animator>();
        characterController_GroundDetector = this.GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        // Both inputs are scaled by deltaTime below, so speed is in units a second and
        // rotationSpeed in degrees a second.
        float InputMotionRun_Forward =  Input.GetAxis("Vertical") * speed;
        float InputMotionRun_Rotation = Input.GetAxis("Horizontal") * rotationSpeed;

        InputMotionRun_Forward *= Time.deltaTime;
        InputMotionRun_Rotation *= Time.deltaTime;

        transform.Translate(0,0,InputMotionRun_Forward);
        transform.Rotate(0,InputMotionRun_Rotation, 0);

        // Space lifts speed units a second. isFlying is never set back to false here.
        if(Input.GetKey("space") == true)
        {
            anim.SetBool("isFlying", true);
            transform.Translate(0, speed * Time.deltaTime, 0);
        }

        // On the ground the rotation is applied a second time, so turning is twice as fast there;
        // e.g. rotationSpeed 100 gives 200 degrees a second.
        if (characterController_GroundDetector.isGrounded)
        {
            transform.Rotate(0, InputMotionRun_Rotation, 0);
        }

        else if(characterController_GroundDetector.isGrounded == false)
        {
            // Off the ground the object drops 0.05 units per frame, not per second, so the fall
            // rate follows the frame rate.
            transform.Translate(0, -0.05f, 0);
        }
    }
}
