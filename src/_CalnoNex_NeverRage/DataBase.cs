using SocketIO;
using System;
using UnityEngine;
using NeverRageServer.Utility;

namespace _CalnoNex_NeverRage
{
    /// <summary>
    /// Every script assigned the same asset reads and writes one set of values. Edits made in play
    /// mode stay in the asset in the editor.
    /// </summary>
    [CreateAssetMenu(fileName = "DataBase", menuName = "Template/DataBase")]
    //CreateAssetMenuAttribute Creates A Window Folder Dropdown Inside Your Right-Click Project Manager
    //With The Following FileName & MenuName.
    public class DataBase : ScriptableObject
    {

        //This Class' Public Variables Are Used By Any Script For A Data-Driven Single Point Acessing Style.
        //They're Parsed At Each Send/Recieve From Both Client And Server Side that Are Serialized As JSON To Be Sent Over The Network.
        //(If A NAME NEEDS CHANGING UPDATE IT IN UNITY!)
        public float deltaTime;
        /// <summary>
        /// Renaming a field drops its saved value in existing assets and breaks any hand-built key
        /// that uses the name.
        /// </summary>
        public string ID;
        public string Name;
        public string Email;
        public string Password;
        /// <summary>
        /// Overwritten by each FreeLocomotion command.
        /// </summary>
        public Vector2 vector_data;
        //transform
        public float positionx;
        public float positiony;
        public float positionz;
        public float rotationx;
        public float rotationy;
        public float rotationz;
        //transform
        public Vector2 horizontalvertical;
        public Vector2 rawhorizontalvertical;
        public float horizontal;
        public float rawhorizontal;
        public float vertical;
        public float rawvertical;
        public float maxHealth;
        /// <summary>
        /// Overwritten from the server's movement settings on each command.
        /// </summary>
        public float runSpeed;
        public float walkSpeed;
        /// <summary>
        /// Sent as integers by DataEmiter under mouseright and mouseleft.
        /// </summary>
        public int RightMousePress; //Holdable Mouse Button
        public int LeftMousePress; //Holdable Mouse Button
        public int None_key;
        public int Backspace_key;
        public int Delete_key;
        public int Tab_key;
        public int Clear_key;
        public int Return_key;
        public int Pause_key;
        public int Escape_key;
        public int Space_key;
        public int UpArrow_key;
        public int DownArrow_key;
        public int RightArrow_key;
        public int LeftArrow_key;
        public int Insert_key;
        public int Pipe_key; //|
        public int Tilde_key; //~
        public int CapsLock_key;
        public int RightShift_key;
        public int LeftShift_key;
        public int RightControl_key;
        public int LeftControl_key;
        public int RightAlt_key;
        public int LeftAlt_key;
        public int F1_key;
        public int F2_key;
        public int F3_key;
        public int F4_key;
        public int F5_key;
        public int F6_key;
        public int F7_key;
        public int F8_key;
        public int F9_key;
        public int F10_key;
        public int F11_key;
        public int F12_key;
        public int F13_key;
        public int F14_key;
        public int F15_key;
        public int PageUp_key;
        public int PageDown_key;
        public int Exclaim_symbol_key; //!
        public int Alpha0_key;
        public int Alpha1_key;
        public int Alpha2_key;
        public int Alpha3_key;
        public int Alpha4_key;
        public int Alpha5_key;
        public int Alpha6_key;
        public int Alpha7_key;
        public int Alpha8_key;
        public int Alpha9_key;
        public int A_key;
        public int B_key;
        public int C_key;
        public int D_key;
        public int E_key;
        public int F_key;
        public int G_key;
        public int H_key;
        public int I_key;
        public int J_key;
        public int K_key;
        public int L_key;
        public int M_key;
        public int N_key;
        public int O_key;
        public int P_key;
        public int Q_key;
        public int R_key;
        public int S_key;
        public int T_key;
        public int U_key;
        public int V_key;
        public int W_key;
        public int X_key;
        public int Y_key;
        public int Z_key;
        /// <summary>
        /// Passed to NetworkFreeLocomotionController.Move by reference, so Move keeps it between
        /// calls.
        /// </summary>
        public float speedSmoothVelocity;
        public float speedSmoothTime;
        public bool isWalking;
        /// <summary>
        /// Set true only when the server's LocalPlayer_isRunning parses to exactly 1.
        /// </summary>
        public bool isRunning;
        public bool isShielding;

    }
}
