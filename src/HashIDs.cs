/*
 * Computes Animator hash IDs once for one state path and several parameter names, and exposes them
 * as public ints so other scripts can pass ints to the Animator instead of strings.
 */
using UnityEngine;

public class HashIDs : MonoBehaviour
{
    /// <summary>
    /// Hashed from the full path "Base Layer.FreeLocomotion", so it matches a state's full path
    /// hash, not its short name.
    /// </summary>
    public int freeLocomotion_State;
    public int Horizontal_Float;
    public int Vertical_Float;
    public int freeLocomotion_State_MovementSpeed_Float;
    public int isWalking_Boolean;
    public int isRunning_Boolean;
    public int isShieldUp_Boolean;
    public int isInCombat_Boolean;

    /// <summary>
    /// The IDs are 0 until Awake runs, so readers should use them from Start or later.
    /// </summary>
    void Awake()
    {
        // id for animation state 
        freeLocomotion_State = Animator.StringToHash("Base Layer.FreeLocomotion");

        //id for the parameters in the animator 
        Horizontal_Float = Animator.StringToHash("Horizontal");
        Vertical_Float = Animator.StringToHash("Vertical");
        freeLocomotion_State_MovementSpeed_Float = Animator.StringToHash("freeLocomotionStateMovementSpeed");
        isWalking_Boolean = Animator.StringToHash("isWalking");
        isRunning_Boolean = Animator.StringToHash("isRunning");
        isShieldUp_Boolean = Animator.StringToHash("isShieldUp");
        isInCombat_Boolean = Animator.StringToHash("isInCombat");
    }
}
