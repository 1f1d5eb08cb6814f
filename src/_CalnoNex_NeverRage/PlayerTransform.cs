/*
 * Copies this object's world position and Euler rotation into the DataBase every frame, unless
 * Start disabled the component for lacking a local client.
 */
using SocketIO;
using UnityEngine;

namespace _CalnoNex_NeverRage
{
    public class PlayerTransform : MonoBehaviour
    {
        public DataBase DataBaseInstance;

        void Start()
        {
            if (Client.LocalClientInstance == null)
            {
                print("Player Transform: OFFLINE");
                this.enabled = false;
                return;
            }
        }

        void Update()
        {
            DataBaseInstance.positionx = transform.position.x;
            DataBaseInstance.positiony = transform.position.y;
            DataBaseInstance.positionz = transform.position.z;

            // eulerAngles reports degrees from 0 to 360, so a -30 degree tilt is stored as 330.
            DataBaseInstance.rotationx = transform.eulerAngles.x;
            DataBaseInstance.rotationy = transform.eulerAngles.y;
            DataBaseInstance.rotationz = transform.eulerAngles.z;
        }
    }
}
