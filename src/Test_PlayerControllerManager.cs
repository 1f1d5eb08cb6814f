/*
 * Third-person movement with two modes that releasing E toggles. In free locomotion the character
 * turns toward the input direction relative to the camera and moves forward at a smoothed walk or
 * run speed. In combat mode W and S jog forward and back by translation, while A and D strafe
 * through the CharacterController, each move blocked by the flags of the others, and animator
 * parameters mirror the active moves. The right mouse button raises the shield only in combat.
 */
using UnityEngine;

public class Test_PlayerControllerManager : MonoBehaviour
{
    public float walkSpeed = 2f;
    public float runSpeed = 6f;
    public float turnSmoothTime = 0.2f;
    public float speedSmoothTime = 0.1f;
    /// <summary>
    /// Read from the project's physics gravity when the component is created; it is negative, e.g.
    /// -9.81, so velocityY grows downward.
    /// </summary>
    readonly float gravity = Physics.gravity.y;

    private Animator animator;
    public Transform cameraT;

    /// <summary>
    /// SmoothDamp state kept between frames; resetting it would restart the easing every frame.
    /// </summary>
    private float turnSmoothVelocity;
    private float speedSmoothVelocity;
    private float currentSpeed;

    [SerializeField]
    protected float movementSpeed; //For the Character Controller
    private CharacterController charController;
    protected float velocityY;

    /// <summary>
    /// Each jog flag records whether its move ran. Checks made earlier in a frame see the previous
    /// frame's value, so whichever opposing key is pressed first keeps priority.
    /// </summary>
    private bool JogBack;
    private bool JogForward;
    private bool JogLeft;
    private bool JogRight;
    private bool inCombatMode;
    private bool outOfCombatMode;

    private void Awake()
    {
        JogBack = false;
        JogForward = false;

        JogLeft = false;
        JogRight = false;

        inCombatMode = false;
    }

    // Start is called before the first frame update
    void Start()
    {
        cameraT = Camera.main.transform;
        // cameraT set here replaces any Inspector value, so Camera.main must exist by Start.
        animator = GetComponent<Animator>();
        charController = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        #region Basic Movement
        //For the Y-axis
        velocityY += gravity * Time.deltaTime;

        // Grounded: downward speed is cleared so it does not keep growing while standing, e.g.
        // about -9.81 after one second. Upward speed is kept.
        if (charController.isGrounded)
        {
            if (velocityY < 0)
            {
                velocityY = 0;
            }
        }

        //For Ground movement

        Vector2 input = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
        // Normalizing caps diagonal input at length 1, so with raw axes inputDir.magnitude is
        // either 0 or 1.
        Vector2 inputDir = input.normalized;
        #endregion

        //Moving in Combat state

        if (inCombatMode)
        {
            // Jogs ease toward movementSpeed, the speed that strafing uses too.
            currentSpeed = Mathf.SmoothDamp(currentSpeed, movementSpeed * inputDir.magnitude, ref speedSmoothVelocity, speedSmoothTime);

            // JogForward is only updated further down, so this sees last frame's value: if W is
            // already held when S is pressed, W keeps priority.
            if (Input.GetKey(KeyCode.S) && !JogForward)
            {
                // The back jog moves against the facing, at currentSpeed.
                if (inputDir != Vector2.zero)
                {
                    // Atan2(x*0.5, 0) is 90 degrees for positive x, -90 for negative and 0 for
                    // zero, so the target is the camera yaw plus -18, +18 or 0; e.g. S with D
                    // gives 90 × -0.2 = -18.
                    float targetRotation = Mathf.Atan2(inputDir.x * 0.5f, 0) * Mathf.Rad2Deg * -0.2f + cameraT.eulerAngles.y;
                    // SmoothDampAngle eases the yaw toward the target over about turnSmoothTime,
                    // taking the short way around 360 degrees.
                    transform.eulerAngles = Vector3.up * Mathf.SmoothDampAngle(transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, turnSmoothTime);

                    //Old method of moving the player
                    transform.Translate(transform.forward * -currentSpeed * Time.deltaTime, Space.World);
                }

                JogBack = true;

            }
            else
            {
                JogBack = false;
            }

            // W needs input and no back jog set earlier this frame; the target faces the input
            // relative to the camera, e.g. W with D gives Atan2(0.707, 0.707) = 45 degrees right
            // of the camera yaw.
            if (Input.GetKey(KeyCode.W) && !JogBack && inputDir != Vector2.zero)
            {
                float targetRotation = Mathf.Atan2(inputDir.x, inputDir.y) * Mathf.Rad2Deg + cameraT.eulerAngles.y;
                transform.eulerAngles = Vector3.up * Mathf.SmoothDampAngle(transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, turnSmoothTime);


                //Old method of moving the player
                transform.Translate(transform.forward * currentSpeed * Time.deltaTime, Space.World);

                JogForward = true;

            }
            else
            {
                JogForward = false;
            }

            // Vertical gets the raw input while either jog runs, and 0 otherwise.
            if (JogForward || JogBack)
            {
                animator.SetFloat("Vertical", input.y);
            }
            else if (!JogForward || !JogBack)
            {
                animator.SetFloat("Vertical", 0);
            }

            //----------------------------------------

            if (Input.GetKey(KeyCode.A) && !JogRight && !JogForward && !JogBack)
            {
                // Strafes move through charController.Move with velocityY, unlike the jogs, so
                // only they apply gravity and collisions. A sees last frame's JogRight and D sees
                // this frame's JogLeft, so the side pressed first wins; any jog blocks both.
                if (inputDir != Vector2.zero)
                {
                    // Same small turn as the back jog: A gives the camera yaw plus 18 degrees.
                    float targetRotation = Mathf.Atan2(inputDir.x * 0.5f, 0) * Mathf.Rad2Deg * -0.2f + cameraT.eulerAngles.y;
                    transform.eulerAngles = Vector3.up * Mathf.SmoothDampAngle(transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, turnSmoothTime);

                    // Smoothed GetAxis, not the raw input above, so the strafe speed ramps up and
                    // down with the axis.
                    Vector3 dir = new Vector3(Input.GetAxis("Horizontal"), 0, 0);

                    // TransformDirection turns local x into world space so the strafe follows the
                    // current facing.
                    dir = transform.TransformDirection(dir);

                    // E.g. movementSpeed 3, axis 1 and velocityY -2 give 3 sideways and -2
                    // vertical, then scaled by deltaTime.
                    Vector3 move = dir * movementSpeed + Vector3.up * velocityY;

                    charController.Move(move * Time.deltaTime);
                }

                JogLeft = true;

            }
            else
            {
                JogLeft = false;
            }

            if (Input.GetKey(KeyCode.D) && !JogLeft && !JogForward && !JogBack)
            {
                if (inputDir != Vector2.zero)
                {
                    // D gives the camera yaw minus 18 degrees.
                    float targetRotation = Mathf.Atan2(inputDir.x * 0.5f, 0) * Mathf.Rad2Deg * -0.2f + cameraT.eulerAngles.y;
                    transform.eulerAngles = Vector3.up * Mathf.SmoothDampAngle(transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, turnSmoothTime);

                    Vector3 dir = new Vector3(Input.GetAxis("Horizontal"), 0, 0);

                    dir = transform.TransformDirection(dir);

                    Vector3 move = dir * movementSpeed + Vector3.up * velocityY;

                    charController.Move(move * Time.deltaTime);
                }

                JogRight = true;

            }
            else
            {
                JogRight = false;
            }

            // Horizontal gets the raw input while either strafe runs, and 0 otherwise.
            if (JogLeft || JogRight)
            {
                animator.SetFloat("Horizontal", input.x);
            }
            else if (!JogLeft || !JogRight)
            {
                animator.SetFloat("Horizontal", 0);
            }

        }

        //Moving in the free locomotion state

        if (!inCombatMode)
        {
            // Turning happens only with input, so releasing the keys keeps the last facing while
            // speed eases to 0.
            if (inputDir != Vector2.zero)
            {
                float targetRotation = Mathf.Atan2(inputDir.x, inputDir.y) * Mathf.Rad2Deg + cameraT.eulerAngles.y;
                transform.eulerAngles = Vector3.up * Mathf.SmoothDampAngle(transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, turnSmoothTime);
            }

            bool running = Input.GetKey(KeyCode.LeftShift);

            // E.g. Shift held with input gives a target of 6, no input gives 0; SmoothDamp eases
            // currentSpeed there over about speedSmoothTime.
            float targetSpeed = ((running) ? runSpeed : walkSpeed) * inputDir.magnitude;
            currentSpeed = Mathf.SmoothDamp(currentSpeed, targetSpeed, ref speedSmoothVelocity, speedSmoothTime);

            // Movement follows the facing, not the input, so the character curves as its yaw
            // catches up with the target.
            transform.Translate(transform.forward * currentSpeed * Time.deltaTime, Space.World);

            // Blend value of 1 for running, 0.5 for walking and 0 when idle; the damped SetFloat
            // smooths it over speedSmoothTime.
            float freeMovementSpeed = ((running) ? 1 : 0.5f) * inputDir.magnitude;

            animator.SetFloat("freeLocomotionStateMovementSpeed", freeMovementSpeed, speedSmoothTime, Time.deltaTime);
        }

        //Change states between Free Locomotion and Combat Mode
        //Free Locomotion State changing to CombatMode

        if (Input.GetKeyUp(KeyCode.E) && !inCombatMode)
        {
            // The mode flips after this frame's movement, so the new mode moves from the next
            // frame, with currentSpeed carried over. The else keeps one release from flipping
            // twice.
            inCombatMode = true;
            animator.SetBool("isInCombat", true);
        }
        else if (Input.GetKeyUp(KeyCode.E) && inCombatMode)
        {
            inCombatMode = false;
            animator.SetBool("isInCombat", false);
        }

        //Shield Up and Shield Down
        if (Input.GetMouseButtonDown(1) && inCombatMode)
        {
            // Raised only on a right-button press in combat; lowered on release or whenever combat
            // is off, which also drops it after leaving combat mode.
            animator.SetBool("isShieldUp", true);

        }
        else if (Input.GetMouseButtonUp(1) || !inCombatMode)
        {
            animator.SetBool("isShieldUp", false);
        }
    }
}
