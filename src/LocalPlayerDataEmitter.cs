/*
 * Asset holding player movement speeds that other components share by reference.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "LocalPlayerDataEmitter", menuName = "TestScriptableObject/ Script")]
public class LocalPlayerDataEmitter : ScriptableObject
{
    public float walkSpeed;
    public float crouchSpeed;
    public float runSpeed
    {
        get;
        set;
    }

    private void OnEnable()
    {
        // runSpeed is a property, so Unity does not serialize it; each OnEnable sets it to this
        // value.
        runSpeed = 253765;

    }
}
