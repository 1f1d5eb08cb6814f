/*
 * Links a model to the GlobalPlayer above it in the hierarchy and, for remote players, copies that
 * player's ID into ModelID, which GlobalDataHandler compares with event IDs.
 */
using NeverRageServer.Utility;
using UnityEngine;

namespace _CalnoNex_NeverRage
{
    public class GlobalPlayerModel : MonoBehaviour
    {
        GlobalPlayer globalplayer;
        public GameObject globalPlayerObject;
        [SerializeField]
        public string ModelID;

        private void OnEnable()
        {
            if (Client.LocalClientInstance == null)
            {
                print("GLOBALPLAYERS UNAVAILABLE: Player is OFFLINE");
                this.enabled = false;
                return;
            }

            // Adding instance
            globalplayer = this.GetComponentInParent<GlobalPlayer>();

            // If Instance exists
            if (globalplayer != null)
            {
                globalPlayerObject = globalplayer.gameObject;
            }
        }

        // Start is called before the first frame update
        void Start()
        {
            // Relies on OnEnable having found a parent GlobalPlayer. For the local player's own
            // model, ModelID is not assigned and the component disables itself.
            if (globalplayer.ID() == Client.LocalClientInstance.GetComponent<LocalClientIdentity>().LocalPlayerID()) {
                this.enabled = false;
                return;
            }

            ModelID = globalplayer.ID();
        }
    }
}
