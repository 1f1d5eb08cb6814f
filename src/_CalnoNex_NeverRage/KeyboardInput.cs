/*
 * Samples local keyboard and mouse state every frame. Axis values and mouse buttons go into the
 * DataBase object, and every held key is sent to the server as a named socket event with no
 * payload. Start fetches the socket and disables the component when offline, so Update only runs
 * once a socket has been fetched. A held key emits on each frame it is down, so holding it for one
 * second at 60 frames per second sends 60 events.
 */
using UnityEngine;
using SocketIO;

namespace _CalnoNex_NeverRage
{
    public class KeyboardInput : MonoBehaviour
    {
        /// <summary>
        /// Assigned in the Inspector and written every frame; nothing in this class reads it back.
        /// </summary>
        public DataBase DataBaseInstance;
        SocketIOComponent Socket;

        void Start()
        {
            if (Client.LocalClientInstance == null)
            {
                print("Player KeyboardInput: OFFLINE");
                this.enabled = false;
                return;
            }

            // The socket comes from the local client's identity component, so every event below
            // goes over that one connection.
            Socket = Client.LocalClientInstance.gameObject.GetComponent<LocalClientIdentity>().SocketConnection();
        }

        // Update is called once per frame
        void Update()
        {
            // GetAxisRaw applies no input smoothing, so keyboard-driven values jump straight
            // between -1, 0 and 1.
            DataBaseInstance.horizontal = Input.GetAxisRaw("Horizontal");
            DataBaseInstance.vertical = Input.GetAxisRaw("Vertical");
            // Mouse buttons are stored as integers, 1 while held and 0 otherwise; Unity's button 1
            // is the right button and 0 the left.
            DataBaseInstance.RightMousePress = Input.GetMouseButton(1) ? 1 : 0;
            DataBaseInstance.LeftMousePress = Input.GetMouseButton(0) ? 1 : 0;

            

            // GetButton stays true on every frame the button is held, not just the first, so these
            // events repeat each frame.
            if (Input.GetButton("Fire1"))
            {
                Socket.Emit("Fire1");
            }

            if (Input.GetButton("Fire2"))
            {
                Socket.Emit("Fire2");
            }

            // Unlike the other keys, each shift key sends exactly one of two events every frame,
            // so the server gets a held or a released signal even when nothing changes.
            if (Input.GetKey(KeyCode.RightShift))
            {
                Socket.Emit("RightShift");
            }
            else
            {
                Socket.Emit("RightShift_up");
            }

            if (Input.GetKey(KeyCode.LeftShift))
            {
                Socket.Emit("LeftShift");
            }
            else
            {
                Socket.Emit("LeftShift_up");
            }

            // Alphabetical & Numerical Keyboard input (Send to server for key pressed player identification)
            if (Input.GetKey(KeyCode.Alpha0))
            {
                // Only the top-row digit keys are checked; numeric keypad digits use separate
                // KeyCodes and send nothing.
                Socket.Emit("number_0");
            }

            if (Input.GetKey(KeyCode.Alpha1))
            {
                Socket.Emit("number_1");
            }

            if (Input.GetKey(KeyCode.Alpha2))
            {
                Socket.Emit("number_2");
            }

            if (Input.GetKey(KeyCode.Alpha3))
            {
                Socket.Emit("number_3");
            }

            if (Input.GetKey(KeyCode.Alpha4))
            {
                Socket.Emit("number_4");
            }

            if (Input.GetKey(KeyCode.Alpha5))
            {
                Socket.Emit("number_5");
            }

            if (Input.GetKey(KeyCode.Alpha6))
            {
                Socket.Emit("number_6");
            }

            if (Input.GetKey(KeyCode.Alpha7))
            {
                Socket.Emit("number_7");
            }

            if (Input.GetKey(KeyCode.Alpha8))
            {
                Socket.Emit("number_8");
            }

            if (Input.GetKey(KeyCode.Alpha9))
            {
                Socket.Emit("number_9");
            }

            if (Input.GetKey(KeyCode.A))
            {
                // Letter keys use the bare uppercase letter as the event name. Several keys held
                // together each send their own event in the same frame, in the order of these
                // checks.
                Socket.Emit("A");
            }

            if (Input.GetKey(KeyCode.B))
            {
                Socket.Emit("B");
            }

            if (Input.GetKey(KeyCode.C))
            {
                Socket.Emit("C");
            }

            if (Input.GetKey(KeyCode.D))
            {
                Socket.Emit("D");
            }

            if (Input.GetKey(KeyCode.E))
            {
                Socket.Emit("E");
            }

            if (Input.GetKey(KeyCode.F))
            {
                Socket.Emit("F");
            }

            if (Input.GetKey(KeyCode.G))
            {
                Socket.Emit("G");
            }

            if (Input.GetKey(KeyCode.H))
            {
                Socket.Emit("H");
            }

            if (Input.GetKey(KeyCode.I))
            {
                Socket.Emit("I");
            }

            if (Input.GetKey(KeyCode.J))
            {
                Socket.Emit("J");
            }

            if (Input.GetKey(KeyCode.K))
            {
                Socket.Emit("K");
            }

            if (Input.GetKey(KeyCode.L))
            {
                Socket.Emit("L");
            }

            if (Input.GetKey(KeyCode.M))
            {
                Socket.Emit("M");
            }

            if (Input.GetKey(KeyCode.N))
            {
                Socket.Emit("N");
            }

            if (Input.GetKey(KeyCode.O))
            {
                Socket.Emit("O");
            }

            if (Input.GetKey(KeyCode.P))
            {
                Socket.Emit("P");
            }

            if (Input.GetKey(KeyCode.Q))
            {
                Socket.Emit("Q");
            }

            if (Input.GetKey(KeyCode.R))
            {
                Socket.Emit("R");
            }

            if (Input.GetKey(KeyCode.S))
            {
                Socket.Emit("S");
            }

            if (Input.GetKey(KeyCode.T))
            {
                Socket.Emit("T");
            }

            if (Input.GetKey(KeyCode.U))
            {
                Socket.Emit("U");
            }

            if (Input.GetKey(KeyCode.V))
            {
                Socket.Emit("V");
            }

            if (Input.GetKey(KeyCode.W))
            {
                Socket.Emit("W");
            }

            if (Input.GetKey(KeyCode.X))
            {
                Socket.Emit("X");
            }

            if (Input.GetKey(KeyCode.Y))
            {
                Socket.Emit("Y");
            }

            if (Input.GetKey(KeyCode.Z))
            {
                // Keys other than 0 to 9, A to Z, the two shifts and the two fire buttons are
                // never sent.
                Socket.Emit("Z");
            }
        }
    }
}
