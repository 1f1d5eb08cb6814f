using UnityEngine;

namespace _CalnoNex_NeverRage
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(CharacterController))]
    public class NetworkFreeLocomotionController : MonoBehaviour
    {

        float currentSpeed; //Current Speed To Dispaly During Movements. Called By MOveX Function. NOT Local Player Movement Speed.
        HashIDs hashIDs; //Index Id For Each State : [Caches Them For OPtimization... Instead Of Extra Conditions]
        Animator animator;

        void Start ()
        {
            animator = GetComponent<Animator>();
            hashIDs = GetComponent<HashIDs>();
        }

        void Update () {
			
        }

        /// <summary>
        /// Drives only the animator from server-sent input. currentSpeed and the caller's
        /// speedSmoothVelocity persist between calls.
        /// </summary>
        public void Move (Vector2 vector_data, bool isRunning, float runSpeed, float walkSpeed, ref float speedSmoothVelocity, float speedSmoothTime)
        {
            print(isRunning);
            print(vector_data);
            Vector2 inputDir_notmalized = vector_data.normalized;
            float targetSpeed = ((isRunning) ? runSpeed : walkSpeed) * inputDir_notmalized.magnitude; //Set The TargetSpeed Based On Running Or Walking 
            currentSpeed = Mathf.SmoothDamp(currentSpeed, targetSpeed, ref speedSmoothVelocity, speedSmoothTime); //Temper With The Speed 
            // Walking at full speed gives 0.5 and running gives 1.0; a zero walkSpeed or runSpeed
            // yields infinity or NaN.
            float percentSpeed = ((isRunning) ? currentSpeed / runSpeed : currentSpeed / walkSpeed * .5f); // For Animation State : Return A Float Output Depending On The SpeedState Selected Above. 
            animator.SetFloat(hashIDs.freeLocomotion_State_MovementSpeed_Float, percentSpeed, speedSmoothTime, Time.deltaTime); // Changes The Speed Of The Animations.
        }
    }

}
