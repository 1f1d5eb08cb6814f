/*
 * Gives the local player's model its player ID and socket once its parent LocalPlayer is enabled
 * and matches the local client's ID.
 */
using UnityEngine;
using NeverRageServer.Utility;
using SocketIO;

namespace _CalnoNex_NeverRage
{
    public class LocalPlayerModel : MonoBehaviour
    {
        public static LocalPlayerModel localPlayerModel;
        SocketIOComponent Socket;
        public string ModelID;
        private void Start()
        {
            if (Client.LocalClientInstance == null)
            {
                print("Player Model : OFFLINE");
                this.enabled = false;
                return;
            }
            // Every instance that passes the offline check overwrites this static, including
            // remote models, so with several models the last one to start wins.
            localPlayerModel = this;
            // For remote models both fields are left unassigned, and socket() then returns
            // whatever Socket already holds.
            if (GetComponentInParent<LocalPlayer>().enabled && GetComponentInParent<LocalPlayer>().ID() == Client.LocalClientInstance.GetComponent<LocalClientIdentity>().LocalPlayerID())
            {
                ModelID = Client.LocalClientInstance.GetComponent<LocalClientIdentity>().LocalPlayerID();
                Socket = Client.LocalClientInstance.GetComponent<LocalClientIdentity>().SocketConnection();
            }
        }

        public SocketIOComponent socket()
        {
            return Socket;
        }
    }
}
