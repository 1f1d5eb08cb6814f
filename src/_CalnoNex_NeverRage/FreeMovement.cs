using UnityEngine;

namespace _CalnoNex_NeverRage
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(CharacterController))]
    public class FreeMovement : MonoBehaviour
    {
        public float walkSpeed; //Walk Speed
        public float runSpeed; //RunSpeed
        public float gravity; //Uniform gravity Relative To The Players' Scales.
        public float turnSmoothTime;
        float turnSmoothVelocity; //Smooth Turn Velocity
        float currentSpeed; //Current Speed To Dispaly During Movements.
        public float speedSmoothTime;
        float speedSmoothVelocity; // Speed Velocity For Smoothing Transitions : Damped At Each Call()
        float velocityY; // Y-Speed Of The Player Which Is Obtain Through Projectile Motions.
        float jumpHeight; // Maximum Jump Height Of The Player From The Ground
        public float airControllerpercent; //For Smoothing out the Airborne transitions -Elastically-.
        HashIDs hashIDs; //Index Id For Each State : [Caches Them For OPtimization... Instead Of Extra Conditions]
        Animator animator;
        Transform cameraT;
        CharacterController controller;

        /// <summary>
        /// These assignments overwrite any Inspector values for the public fields.
        /// </summary>
        void Start ()
        {
            walkSpeed = 2;
            runSpeed = 6;
            gravity = -12;
            turnSmoothTime = 0.2f;
            speedSmoothTime = 0.01f;
            jumpHeight = 1;
            airControllerpercent = .9f;
            hashIDs = GetComponent<HashIDs>();
            animator = GetComponent<Animator>();
            // Layer index 1 requires a second layer in the Animator controller.
            animator.SetLayerWeight(1, 1f);
            cameraT = Camera.main.transform;
            controller = GetComponent<CharacterController>();
        }

        void Update ()
        {
            // Move runs before Jump, so the grounded reset cannot clear a jump velocity set this
            // frame.
            Move();
            if(Input.GetKey(KeyCode.Space))
            {
                Jump();
            }
        }

        private void Jump ()
        {
            if(controller.isGrounded)
            {
                // From v² = 2gh: sqrt(-2 * -12 * 1) ≈ 4.9. gravity must be negative or the root is
                // NaN.
                float jumpVelocity = Mathf.Sqrt(-2*gravity*jumpHeight);
                velocityY = jumpVelocity;
            }
        }

        void Move ()
        {
            Vector2 inputDir = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
            // Normalizing keeps diagonal input at magnitude 1, so diagonals are not faster.
            Vector2 inputDir_notmalized = inputDir.normalized;

            if (inputDir_notmalized != Vector2.zero)
            {
                // Angle is measured from forward: input (1,0) gives 90°, then the camera yaw is
                // added.
                float targetRotation = (Mathf.Atan2(inputDir_notmalized.x, inputDir_notmalized.y) * Mathf.Rad2Deg + cameraT.eulerAngles.y);
                transform.eulerAngles = (Vector3.up * Mathf.SmoothDampAngle(transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, GetModifiedSmoothTime(turnSmoothTime)));
            }

            bool isRunning = Input.GetKey(KeyCode.LeftShift);

            float targetSpeed = ((isRunning) ? runSpeed : walkSpeed) * inputDir_notmalized.magnitude; //Set The TargetSpeed Based On Running Or Walking 
            currentSpeed = Mathf.SmoothDamp(currentSpeed, targetSpeed, ref speedSmoothVelocity, GetModifiedSmoothTime(speedSmoothTime)); //Temper With The Speed 

            velocityY += (Time.deltaTime * gravity);

            Vector3 velocity = transform.forward * currentSpeed + Vector3.up * velocityY;
            controller.Move(velocity * Time.deltaTime);

            if (controller.isGrounded)
            {
                velocityY = 0;
            }

            // Walking at full speed gives 2/2*.5 = 0.5; running gives 6/6 = 1.0.
            float animationSpeedPercent = ((isRunning) ? currentSpeed / runSpeed : currentSpeed / walkSpeed * .5f); // For Animation State : Return A Float Output Depending On The SpeedState Selected Above. 
            animator.SetFloat(hashIDs.freeLocomotion_State_MovementSpeed_Float, animationSpeedPercent, speedSmoothTime, Time.deltaTime); // Changes The Speed Of The Animations.
        }

        //Make A Factor Based On If The Player Is Grounded; If Player Is Airborne... Airborne Momenmtum Is Calculated
        float GetModifiedSmoothTime (float smoothTime)
        {
            // Grounded, the time is unchanged; airborne, 0.2 at 0.9 becomes about 0.22, so turns
            // and speed change more slowly.
            if (controller.isGrounded)
            {
                return smoothTime;
            }

            // A zero percentage returns an unbounded smooth time, which freezes turning and speed
            // changes while airborne.
            if (airControllerpercent == 0)
            {
                return float.MaxValue;
            }
            // our momentum is the exact opposite of smoother. if smoothier is big then momentum is small. Dividing by airController percent which cut the percentibeing the division.
            return smoothTime / airControllerpercent;
        }
    }

}
