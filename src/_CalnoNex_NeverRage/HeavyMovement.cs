/*
 * Turns keyboard and right-mouse input into rotation and animator parameters for a combat-stance
 * character; it changes the transform's rotation but never its position. Each frame it sets four
 * jog flags from W, A, S and D. Forward and back exclude each other, left and right exclude each
 * other, and strafing is allowed only while neither forward nor back is set. The flags then decide
 * whether the animator's "Vertical" and "Horizontal" floats get the raw axis value or 0. The order
 * of the checks matters, because some tests read flags already updated this frame and others read
 * last frame's values.
 */
using UnityEngine;

namespace _CalnoNex_NeverRage
{
    [DisallowMultipleComponent]
    public class HeavyMovement : MonoBehaviour
    {
        public float turnSmoothTime = .2f;
        public float speedSmoothTime = .1f;
        Animator animator;
        Transform cameraT;
        /// <summary>
        /// One turn velocity is shared by every SmoothDampAngle call below, so the damping state
        /// carries over when the jog direction changes.
        /// </summary>
        float turnSmoothVelocity;

        /// <summary>
        /// The jog flags persist between frames, so the S and A checks read the values that W and D
        /// left on the previous frame.
        /// </summary>
        bool JogBack;
        bool JogForward;
        bool JogLeft;
        bool JogRight;
        bool inCombatMode;

        void Awake ()
        {
            JogBack = false;
            JogForward = false;
            JogLeft = false;
            JogRight = false;
            // inCombatMode is set only here in the shown code, so the shield branch below always
            // sees it as true.
            inCombatMode = true;
        }

        // Use this for initialization
        void Start ()
        {
            cameraT = Camera.main.transform;
            animator = GetComponent<Animator>();

            animator.SetBool("isInCombat", true);
        }

        // Update is called once per frame
        void Update ()
        {
            // Raw axes skip Input Manager smoothing. The normalized copy is used for angles, while
            // the unnormalized values feed the animator.
            Vector2 inputDir = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
            Vector2 inputDir_notmalized = inputDir.normalized;


            // S is checked before W using last frame's JogForward. If W was already held, pressing
            // S leaves JogBack false; if both start on the same frame, S wins and W is refused
            // below.
            if (Input.GetKey(KeyCode.S))                                                                    
            {
                if (!JogForward)                                                                             
                {
                    if (inputDir_notmalized != Vector2.zero)                                            
                    {
                        // Backward facing ignores the vertical axis. Atan2(x*0.5, 0) is 90 for
                        // x>0, -90 for x<0 and 0 for x=0, and multiplying by -0.2 gives -18, +18
                        // or 0 degrees off the camera's yaw.
                        float targetRotation = (Mathf.Atan2(inputDir_notmalized.x * 0.5f, 0) * Mathf.Rad2Deg * -0.2f + cameraT.eulerAngles.y);
                        transform.eulerAngles = (Vector3.up * Mathf.SmoothDampAngle(transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, turnSmoothTime));
                    }
                    JogBack = true;
                }
                else
                {
                    JogBack = false;
                }
            }
            else
            {
                JogBack = false;
            }

            if (Input.GetKey(KeyCode.W))                                                                 
            {
                if (!JogBack)                                                                            
                {
                    if (inputDir_notmalized != Vector2.zero)                                            
                    {
                        // Forward jogging faces the input direction relative to the camera. For
                        // example, W with D gives a normalized input of (0.707, 0.707) and an
                        // Atan2 of 45 degrees, so the target is the camera's yaw plus 45.
                        float targetRotation = (Mathf.Atan2(inputDir_notmalized.x, inputDir_notmalized.y) * Mathf.Rad2Deg + cameraT.eulerAngles.y);
                        transform.eulerAngles = (Vector3.up * Mathf.SmoothDampAngle(transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, turnSmoothTime));
                        JogForward = true;
                    }
                    else
                    {
                        // With W held but a zero raw input, forward jogging is cleared, whereas
                        // JogBack above is set regardless of the input.
                        JogForward = false;
                    }
                }
                else
                {
                    JogForward = false;
                }
            }
            else
            {
                JogForward = false;
            }


            // Vertical gets inputDir.y (for example -1 while backing up with S) whenever either
            // vertical flag is set, and 0 otherwise.
            if (JogForward)                                                                              
            {
                animator.SetFloat("Vertical", inputDir.y);
            }
            else if (!JogForward)                                                                       
            {
                if (JogBack)
                {
                    animator.SetFloat("Vertical", inputDir.y);
                }
                else if (!JogBack)                                                                      
                {
                    animator.SetFloat("Vertical", 0);
                }
            }




            if (Input.GetKey(KeyCode.A))                                                                
            {
                // A, like S, reads last frame's JogRight. The forward and back tests use this
                // frame's flags, so any forward or back jog blocks strafing entirely.
                if (!JogRight)                                                                          
                {
                    if (!JogForward)                                                                     
                    {
                        if (!JogBack)                                                                   
                        {
                            if (inputDir_notmalized != Vector2.zero)
                            {
                                // Strafing uses the same ±18 degree offset from the camera's yaw
                                // as backing up.
                                float targetRotation = (Mathf.Atan2(inputDir_notmalized.x * 0.5f, 0) * Mathf.Rad2Deg * -0.2f + cameraT.eulerAngles.y);
                                transform.eulerAngles = (Vector3.up * Mathf.SmoothDampAngle(transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, turnSmoothTime));
                            }
                            JogLeft = true;
                        }
                        else
                        {
                            JogLeft = false;
                        }
                    }
                    else
                    {
                        JogLeft = false;
                    }
                }
                else
                {
                    JogLeft = false;
                }
            }
            else
            {
                JogLeft = false;
            }

            if (Input.GetKey(KeyCode.D))                                                                 
            {
                // D reads this frame's JogLeft, so when A and D start on the same frame, A wins.
                if (!JogLeft)                                                                              
                {
                    if (!JogForward)                                                                    
                    {
                        if (!JogBack)                                                                   
                        {
                            if (inputDir_notmalized != Vector2.zero)                                   
                            {
                                float targetRotation = (Mathf.Atan2(inputDir_notmalized.x * 0.5f, 0) * Mathf.Rad2Deg * -0.2f + cameraT.eulerAngles.y);
                                transform.eulerAngles = (Vector3.up * Mathf.SmoothDampAngle(transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, turnSmoothTime));
                            }
                            JogRight = true;
                        }
                        else
                        {
                            JogRight = false;
                        }
                    }
                    else
                    {
                        JogRight = false;
                    }
                }
                else
                {
                    JogRight = false;
                }
            }
            else
            {
                JogRight = false;
            }


            // Horizontal follows the same rule as Vertical: the raw x value while a strafe flag is
            // set, and 0 otherwise.
            if (JogLeft)                                                                                 
            {
                animator.SetFloat("Horizontal", inputDir.x);
            }
            else if (!JogLeft)                                                                          
            {
                if (JogRight)
                {
                    animator.SetFloat("Horizontal", inputDir.x);
                }
                else if (!JogRight)                                                                       
                {
                    animator.SetFloat("Horizontal", 0);
                }
            }
            //END OF JOG DIRECTION!##############################################



            //START OF ADITIONAL COMMANDS
            if (Input.GetMouseButtonDown(1) && inCombatMode)
            {
                // GetMouseButtonDown and GetMouseButtonUp are true only on the frame the right
                // button changes, so the shield bool holds between frames until release.
                animator.SetBool("isShieldUp", true);
            }
            else if ((Input.GetMouseButtonUp(1)) || (!inCombatMode))
            {
                animator.SetBool("isShieldUp", false);
            }
        }

    }

}
