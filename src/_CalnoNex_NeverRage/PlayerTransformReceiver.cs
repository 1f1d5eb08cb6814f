/*
 * Moves remote player models to the poses the server broadcasts. Start looks up the local client's
 * socket and subscribes to "Server|TransformEmission". Each message carries a player ID and six
 * numbers, which are applied to that player's GlobalPlayerModel child found through
 * NeverRageGameWorld's dictionary. Without a local client nothing is subscribed.
 */
using SocketIO;
using UnityEngine;
using NeverRageServer.Utility;

namespace _CalnoNex_NeverRage
{
    public class PlayerTransformReceiver : MonoBehaviour
    {
        SocketIOComponent Socket;

        void Start ()
        {
            if (Client.LocalClientInstance == null)
            {
                print("TRANSFORM RECEIVER TURNED OFF");
                return;
            }
            print("TRANSFORM RECEIVER TURNED ON");
            Socket = Client.LocalClientInstance.GetComponentInChildren<LocalClientIdentity>().SocketConnection();
            SocketReceiver();
        }

        void SocketReceiver ()
        {
            Socket.On("Server|TransformEmission", E =>
            {
                string gPlayerID = E.data["GlobalPlayerID_Data"].ToString().RemoveQuotes();
                float positionX = E.data["GlobalPlayerTranform_Data"]["positionX"].f;
                float positionY = E.data["GlobalPlayerTranform_Data"]["positionY"].f;
                float positionZ = E.data["GlobalPlayerTranform_Data"]["positionZ"].f;
                float rotationX = E.data["GlobalPlayerTranform_Data"]["rotationX"].f;
                float rotationY = E.data["GlobalPlayerTranform_Data"]["rotationY"].f;
                float rotationZ = E.data["GlobalPlayerTranform_Data"]["rotationZ"].f;
                // An ID that was never spawned or was already removed is skipped; the pose goes to
                // the child GlobalPlayerModel, not the root.
                GlobalPlayer globalPlayer;
                // NeverRageGameWorld.GameWorld must be set before the first message arrives, since
                // it is read directly here.
                if (!NeverRageGameWorld.GameWorld.localNetworkPlayersContainerDictionary.TryGetValue(gPlayerID, out globalPlayer))
                {
                    return;
                }
                GameObject playerModel = globalPlayer.GetComponentInChildren<GlobalPlayerModel>().gameObject;
                playerModel.transform.position = new Vector3(positionX, positionY, positionZ);
                // Quaternion.Euler takes the angles in degrees, so a rotationY of 90 with the
                // others at 0 turns the model to face world +X.
                playerModel.transform.rotation = Quaternion.Euler(rotationX, rotationY, rotationZ);
            });
        }

    }

}
