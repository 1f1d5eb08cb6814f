/*
 * At start, copies crouchSpeed from the shared LocalPlayerDataEmitter asset into dex, overwrites
 * the asset's walk and run speeds, and prints all three.
 */
using UnityEngine;

public class EmitterHandler : MonoBehaviour
{
    [SerializeField]
    private float dex;

    public LocalPlayerDataEmitter PlayerDataEmitter;
    // Start is called before the first frame update
    void Start()
    {
        dex = PlayerDataEmitter.crouchSpeed;
        // These writes go to the asset instance itself, so every component referencing it sees
        // them.
        PlayerDataEmitter.walkSpeed = 2f;
        PlayerDataEmitter.runSpeed = 7f;
        print(PlayerDataEmitter.runSpeed + " " + PlayerDataEmitter.walkSpeed + " " + PlayerDataEmitter.crouchSpeed);
    }
}
