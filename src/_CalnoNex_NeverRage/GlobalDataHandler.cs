/*
 * Moves another player's avatar on this machine from server socket events. Start runs only when a
 * local client exists and the attached model belongs to a different player. It then takes the
 * socket from the local client's identity component, records that model's ID and registers two
 * callbacks. Every instance receives every broadcast, so each callback checks the event's
 * GlobalPlayerID_Data against its own ID and ignores the rest. One callback places the transform
 * at a sent position and rotation. The other parses axis input and speeds into a GlobalDataBase
 * value and hands them to the locomotion controller's Move.
 */
using SocketIO;
using System.Globalization;
using UnityEngine;
using NeverRageServer.Utility;

namespace _CalnoNex_NeverRage
{
    public class GlobalDataHandler : MonoBehaviour
    {
        /// <summary>
        /// Player ID whose events this handler applies; copied from the model in Start and compared
        /// with each event's target ID.
        /// </summary>
        [SerializeField]
        string HandlerID;
        SocketIOComponent Socket;

        /// <summary>
        /// Kept for the life of the component: each locomotion event overwrites input, speeds and
        /// the running flag, but leaves the smoothing fields as they were.
        /// </summary>
        GlobalDataBase GlobalDataInstance;
        // Start is called before the first frame update
        void Start()
        {
            // Without a local client there is no socket to listen on, so the component turns
            // itself off before anything is registered.
            if (Client.LocalClientInstance == null)
            {
                print("GLOBALDATAHANDLER : OFFLINE");
                this.enabled = false;
                return;
            }

            // When the model ID equals the local player's ID, this avatar is skipped, so these
            // events never move the local player's own model.
            if (this.GetComponent<GlobalPlayerModel>().ModelID == Client.LocalClientInstance.GetComponent<LocalClientIdentity>().LocalPlayerID())
            {
                this.enabled = false;
                return;
            }

            Socket = Client.LocalClientInstance.gameObject.GetComponent<LocalClientIdentity>().SocketConnection();
            HandlerID = this.GetComponent<GlobalPlayerModel>().ModelID;
            // Callbacks are registered once here and stay bound to this instance's HandlerID.
            SocketReceiver();
        }

        // Update is called once per frame
        void Update()
        {

        }

        void SocketReceiver()
        {
            Socket.On("MoveGlobalPlayer_Command",(SocketIOEvent E) => {

                string TargetGlobalPlayerID = E.data["GlobalPlayerID_Data"].ToString().RemoveQuotes();
                
                // For example, an event aimed at player "b" reaches the handlers of players "a"
                // and "b" alike, and only "b" acts on it.
                if (HandlerID == TargetGlobalPlayerID)
                {
                    // Values are read with a decimal point in any locale. A missing key or a
                    // non-numeric value throws inside the callback.
                    float Position_x = float.Parse(E.data["GlobalPlayer_Transfrom"]["handler"]["positionx"].ToString().RemoveQuotes(), CultureInfo.InvariantCulture);
                    float Position_y = float.Parse(E.data["GlobalPlayer_Transfrom"]["handler"]["positiony"].ToString().RemoveQuotes(), CultureInfo.InvariantCulture);
                    float Position_z = float.Parse(E.data["GlobalPlayer_Transfrom"]["handler"]["positionz"].ToString().RemoveQuotes(), CultureInfo.InvariantCulture);
                    float Rotation_x = float.Parse(E.data["GlobalPlayer_Transfrom"]["handler"]["rotationx"].ToString().RemoveQuotes(), CultureInfo.InvariantCulture);
                    float Rotation_y = float.Parse(E.data["GlobalPlayer_Transfrom"]["handler"]["rotationy"].ToString().RemoveQuotes(), CultureInfo.InvariantCulture);
                    float Rotation_z = float.Parse(E.data["GlobalPlayer_Transfrom"]["handler"]["rotationz"].ToString().RemoveQuotes(), CultureInfo.InvariantCulture);

                    // The sent position replaces the current one outright, with no interpolation
                    // between events.
                    this.transform.position = new Vector3(Position_x, Position_y, Position_z);
                    // Rotation values are read as Euler degrees, so (0, 90, 0) turns the avatar's
                    // forward axis from world +Z to world +X.
                    this.transform.rotation = Quaternion.Euler(Rotation_x, Rotation_y, Rotation_z);
                }

            });

            // This event carries raw input and speed settings rather than a position, so the
            // avatar's movement is computed here from them.
            Socket.On("GlobalPlayer|FreeLocomotion_Command",(SocketIOEvent E) => {

                string TargetGlobalPlayerID = E.data["GlobalPlayerID_Data"].ToString().RemoveQuotes();

                if (HandlerID == TargetGlobalPlayerID)
                {
                    // Horizontal input becomes x of the vector and vertical input becomes y.
                    GlobalDataInstance.vector_data = new Vector2(float.Parse(E.data["GlobalPlayer_AxisInput"]["handler"]["horizontal"].ToString().RemoveQuotes(), CultureInfo.InvariantCulture),
                        float.Parse(E.data["GlobalPlayer_AxisInput"]["handler"]["vertical"].ToString().RemoveQuotes(), CultureInfo.InvariantCulture));

                    GlobalDataInstance.walkSpeed = float.Parse(E.data["GlobalPlayer_MovementSettings"]["handler"]["walkSpeed"].ToString().RemoveQuotes(), CultureInfo.InvariantCulture);
                    GlobalDataInstance.runSpeed = float.Parse(E.data["GlobalPlayer_MovementSettings"]["handler"]["runSpeed"].ToString().RemoveQuotes(), CultureInfo.InvariantCulture);

                    // The running flag arrives as a number, and only exactly 1 counts as running;
                    // 0, 0.5 or 2 all mean walking.
                    float isRunningValue = float.Parse(E.data["GlobalPlayer_isRunning"].ToString().RemoveQuotes(), CultureInfo.InvariantCulture);
                    GlobalDataInstance.isRunning = isRunningValue == 1;

                    // The smoothing time is never set from the message, so it stays at the struct
                    // default of zero; Move keeps the smoothing velocity between calls.
                    this.GetComponent<NetworkFreeLocomotionController>().Move(GlobalDataInstance.vector_data, 
                        GlobalDataInstance.isRunning, 
                        GlobalDataInstance.runSpeed,
                        GlobalDataInstance.walkSpeed,
                        ref GlobalDataInstance.speedSmoothVelocity,
                        GlobalDataInstance.speedSmoothTime);
                }

            });
        }
    }
}
