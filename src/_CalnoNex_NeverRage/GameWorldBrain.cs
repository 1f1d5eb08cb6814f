/*
 * On start, looks up the local client's socket and calls SocketReceiver, which registers no
 * handlers. Without a local client it only logs and returns, and the component stays enabled.
 */
using UnityEngine;
using SocketIO;

namespace _CalnoNex_NeverRage
{
    public class GameWorldBrain : MonoBehaviour
    {

        SocketIOComponent server;

        void Start()
        {
            if (Client.LocalClientInstance == null)
            {
                print("NEVERRAGE GAME WORLD BRAIN isOFF");
                return;
            }

            print("NEVERRAGE GAME WORLD BRAIN isON");
            server = Client.LocalClientInstance.GetComponent<LocalClientIdentity>().SocketConnection();
            SocketReceiver();

        }

        void SocketReceiver()
        {
        }
    }

}
