/*
 * Applies server movement commands to the local player's animation. Start subscribes once to
 * "LocalPlayer|FreeLocomotion_Command". Each message is parsed into the shared DataBase asset and
 * then handed to NetworkFreeLocomotionController.Move on the local player model, which smooths the
 * speed and sets the animator float. Without a local client the component disables itself and
 * registers nothing.
 */
using UnityEngine;
using SocketIO;
using System.Globalization;
using NeverRageServer.Utility;

namespace _CalnoNex_NeverRage
{
public class DataHandler :MonoBehaviour
    {
        [Header("DataBase")]
        [Tooltip(" DataBaseInstance :  : If Null [Make Sure the Script Exist-If So]" +
                "=> Right-Click In The Project Window and Create An Instance of it From The AssetMenu : DragThat Instance Here ==>")]
        public DataBase DataBaseInstance;

        SocketIOComponent Socket;
        string HandlerID;


        void Start()
        {
            if (Client.LocalClientInstance == null)
            {
                print("DATAHANDLER OFFLINE");
                this.enabled = false;
                return;
            }
            Socket = Client.LocalClientInstance.gameObject.GetComponent<LocalClientIdentity>().SocketConnection();
            SocketReceiver();
        }

        void SocketReceiver()
        {
            // Inputs Reception:         
            Socket.On("LocalPlayer|FreeLocomotion_Command", E =>
            {
                // Each numeric field is turned to text, passed through RemoveQuotes and parsed
                // with the invariant culture, so "0.5" must use a dot. Text that float.Parse
                // cannot read throws FormatException, and the rest of this message is skipped.
                DataBaseInstance.vector_data = new Vector2(
                                                            float.Parse(E.data["LocalPlayer_AxisInput"]["handler"]["horizontal"]
                                                            .ToString().RemoveQuotes(), CultureInfo.InvariantCulture),

                                                            float.Parse(E.data["LocalPlayer_AxisInput"]["handler"]["vertical"]
                                                            .ToString().RemoveQuotes(), CultureInfo.InvariantCulture));

                DataBaseInstance.walkSpeed = float.Parse(E.data["LocalPlayer_MovementSettings"]["handler"]["walkSpeed"].ToString().RemoveQuotes(), CultureInfo.InvariantCulture);

                DataBaseInstance.runSpeed = float.Parse(E.data["LocalPlayer_MovementSettings"]["handler"]["runSpeed"].ToString().RemoveQuotes(), CultureInfo.InvariantCulture);

                // Only a value exactly equal to 1 counts as running, so 0, 0.5 or 2 all give
                // false.
                float isRunningValue= float.Parse(E.data["LocalPlayer_isRunning"].ToString().RemoveQuotes(), CultureInfo.InvariantCulture);
                DataBaseInstance.isRunning= isRunningValue == 1;

                // LocalPlayerModel.localPlayerModel is looked up on every message, so it must
                // already exist when the first command arrives.
                LocalPlayerModel.localPlayerModel.gameObject.GetComponent<NetworkFreeLocomotionController>().Move(DataBaseInstance.vector_data,DataBaseInstance.isRunning,DataBaseInstance.runSpeed,DataBaseInstance.walkSpeed,ref DataBaseInstance.speedSmoothVelocity,DataBaseInstance.speedSmoothTime);
            });
        }
    }
}
