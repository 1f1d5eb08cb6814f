using SocketIO;
using UnityEngine;
using UnityEngine.SceneManagement;
using NeverRageServer.Utility;

namespace _CalnoNex_NeverRage
{
    /// <summary>
    /// Sits on the client object beside SocketIOComponent, Client and LocalClientIdentity. On the
    /// server's login command it keeps this player's ID, hands the socket and the ID to the client's
    /// LocalClientIdentity, then loads loadLevel.
    /// </summary>
    public class LoginCleint : MonoBehaviour
    {
        public static LoginCleint localLoginClient;
        public static string NetworkPlayerID;
        public static string UpdatedNetworkPlayerID;

        public string loadLevel;
        SocketIOComponent Socket;

        void Start()
        {
            localLoginClient = this;
            Socket = GetComponent<SocketIOComponent>();
            Socket.On("LoggedIn_Command", E =>
            {
                NetworkPlayerID = E.data["NetworkPlayerID_Data"].ToString().RemoveQuotes();
                LocalClientIdentity localClientIdentity = Client.LocalClientInstance.GetComponent<LocalClientIdentity>();
                localClientIdentity.LocalPlayerSocketConnection(Socket);
                localClientIdentity.NetworkViewID(NetworkPlayerID);
                SceneManager.LoadScene(loadLevel);
            });
        }
    }
}
