/*
 * Marks the player object controlled on this machine. SetNetworkID stores the ID and disables this
 * component if the ID is not the local player's. Otherwise it takes the local client's socket and
 * disables the GlobalPlayer component on the same object.
 */
using SocketIO;
using UnityEngine;

namespace _CalnoNex_NeverRage
{
    public class LocalPlayer : MonoBehaviour
    {
        [SerializeField]
        string PlayerID;
        SocketIOComponent Socket;
        public void SetNetworkID(string ID)
        {
            PlayerID = ID;
            if (ID != Client.LocalClientInstance.GetComponent<LocalClientIdentity>().LocalPlayerID())
            {
                print("PLAYER : OFFLINE");
                this.enabled = false;
                return;
            }
            

            Socket = Client.LocalClientInstance.GetComponent<LocalClientIdentity>().SocketConnection();

            this.GetComponent<GlobalPlayer>().enabled = false;
            // A missing input or transform component only produces a log message; setup continues
            // regardless.
            if (this.GetComponentInChildren<KeyboardInput>() == null || this.GetComponentInChildren<PlayerTransform>() == null) // Required for remote login & data transfer
            {
                print("Player Needs Script : KeyboardInput, PlayerTransform");
            }
        }

        /// <summary>
        /// Replaces whatever socket SetNetworkID stored, so whichever of the two runs last decides
        /// the socket.
        /// </summary>
        public void SetLocalPlayerSocketConnection(SocketIOComponent SocketConnection)
        {
            Socket = SocketConnection;
        }

        public string ID()
        {
            return PlayerID;
        }

        public SocketIOComponent SocketConnection()
        {
            return Socket;
        }
    }
}
