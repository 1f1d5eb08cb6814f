/*
 * Stores a spawned player object's network ID. For any ID other than the local player's, it
 * switches off the child camera object and the local input, transform, movement and
 * character-controller components. Only the object matching the local ID keeps them active.
 */
using UnityEngine;

namespace _CalnoNex_NeverRage
{
    public class GlobalPlayer : MonoBehaviour
    {
        public string GlobalPlayerID;

        public void SetNetworkID(string ID)
        {
            GlobalPlayerID = ID;

            // Requires Client.LocalClientInstance to exist, because it is dereferenced here
            // without a null check.
            if (ID != Client.LocalClientInstance.GetComponent<LocalClientIdentity>().LocalPlayerID()) {
                this.GetComponentInChildren<NetworkCamera>().gameObject.SetActive(false); // Disable nessesary child local client components
                this.GetComponentInChildren<KeyboardInput>().enabled = false;
                this.GetComponentInChildren<LocalPlayer>().enabled = false;
                this.GetComponentInChildren<LocalPlayerModel>().enabled = false;
                this.GetComponentInChildren<PlayerTransform>().enabled = false;
                this.GetComponentInChildren<FreeMovement>().enabled = false;
                this.GetComponentInChildren<CharacterController>().enabled = false;
            }
        }

        public string ID()
        {
            return GlobalPlayerID;
        }
    }
}
