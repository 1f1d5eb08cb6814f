/*
 * Streams the local player's state to the server once per frame. It reads values that other
 * scripts have written into the shared DataBase asset and emits four socket events in a fixed
 * order: movement axes, frame time, transform, then mouse buttons. Start must find a local client
 * first. Without one the component disables itself, so Update never runs against a socket that was
 * never assigned.
 */
using SocketIO;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using NeverRageServer.Utility;

namespace _CalnoNex_NeverRage
{
    public class DataEmiter : MonoBehaviour
    {

        [Header("DataBase")]
        [Tooltip(" DataBaseInstance :  : If Null [Make Sure the Script Exist-If So]" +
           "=> Right-Click In The Project Window and Create An Instance of it From The AssetMenu : DragThat Instance Here ==>")]
        public DataBase DataBaseInstance;

        SocketIOComponent Socket;

        void OnEnable()
        {
        }

        void Start()
        {
            if (Client.LocalClientInstance == null)
            {
                print("EMITTER OFFLINE");
                this.enabled = false;
                return;
            }
            // The socket comes from the LocalClientIdentity on the client object, and every Emit
            // in Update goes through this one connection.
            Socket = Client.LocalClientInstance.gameObject.GetComponent<LocalClientIdentity>().SocketConnection();
        }

        void Update()
        {
            // A fresh dictionary is built each frame, and a horizontal of -0.5 is sent as the
            // string "-0.5".
            Dictionary<string, string> H_V = new Dictionary<string, string>();
            //Assign Client-Space-Input x & y Axis Movement Data
            H_V["horizontal"] = DataBaseInstance.horizontal.ToString(CultureInfo.InvariantCulture);
            H_V["vertical"] = DataBaseInstance.vertical.ToString(CultureInfo.InvariantCulture);
            Socket.Emit("HorizontalVerticalInput_Request", new JSONObject(H_V));

            // Frame time is written back into the asset before it is sent, so readers of DataBase
            // see the same value the server received.
            DataBaseInstance.deltaTime = Time.deltaTime;
            Socket.Emit("DeltaTime", new JSONObject(DataBaseInstance.deltaTime.ToString(CultureInfo.InvariantCulture))); //Balance Server & Client Frames

            Dictionary<string, string> transformData = new Dictionary<string, string>();

            // Values are sent as strings, not numbers, with a decimal point in any locale.
            transformData["positionx"] = DataBaseInstance.positionx.ToString(CultureInfo.InvariantCulture);
            transformData["positiony"] = DataBaseInstance.positiony.ToString(CultureInfo.InvariantCulture);
            transformData["positionz"] = DataBaseInstance.positionz.ToString(CultureInfo.InvariantCulture);
            transformData["rotationx"] = DataBaseInstance.rotationx.ToString(CultureInfo.InvariantCulture);
            transformData["rotationy"] = DataBaseInstance.rotationy.ToString(CultureInfo.InvariantCulture);
            transformData["rotationz"] = DataBaseInstance.rotationz.ToString(CultureInfo.InvariantCulture);
            Socket.Emit("Transform_Request", new JSONObject(transformData));

            Dictionary<string, string> M_input = new Dictionary<string, string>();

            // Button states are ints sent as stored, so a value of 1 becomes "1".
            M_input["mouseright"] = DataBaseInstance.RightMousePress.ToString();
            M_input["mouseleft"] = DataBaseInstance.LeftMousePress.ToString();
            Socket.Emit("MouseInput_Request", new JSONObject(M_input));
        }
    }
}
