/*
 * Holds one object's network client ID and socket, and reports whether the local login owns that
 * object by comparing the ID with LoginCleint's two player IDs.
 */
using UnityEngine;
using _CalnoNex_NeverRage;

public class LocalClientIdentity : MonoBehaviour
{
    [SerializeField]
    private string ClientID;
    [SerializeField]
    private bool isControlling;
    private SocketIO.SocketIOComponent Socket;

    private void OnEnable()
    {
        // Re-enabling clears ownership until NetworkViewID is called again.
        isControlling = false;
    }

    public void NetworkViewID(string ID)
    {
        ClientID = ID;

        // Owned if either the original or the updated login ID matches.
        isControlling = LoginCleint.NetworkPlayerID == ClientID || LoginCleint.UpdatedNetworkPlayerID == ClientID;
    }

    public void LocalPlayerSocketConnection(SocketIO.SocketIOComponent SocketConnection)
    {
        Socket = SocketConnection;
    }

    public string LocalPlayerID()
    {
        return ClientID;
    }

    public bool isMine()
    {
        return isControlling;
    }

    public SocketIO.SocketIOComponent SocketConnection()
    {
        return Socket;
    }
}
