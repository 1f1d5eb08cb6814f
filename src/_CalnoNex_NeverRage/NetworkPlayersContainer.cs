/*
 * Publishes the first enabled instance through a static field that NeverRageGameWorld reads; later
 * instances stay in the scene unregistered.
 */
using UnityEngine;

namespace _CalnoNex_NeverRage
{
    public class NetworkPlayersContainer : MonoBehaviour
    {
        public static NetworkPlayersContainer localNetworkPlayersContainer;

        void OnEnable()
        {
            NetworkPlayersContainer_SingleTon();
        }

        void NetworkPlayersContainer_SingleTon()
        {
            if (localNetworkPlayersContainer == null)
            {
                localNetworkPlayersContainer = this;
            }
        }
    }

}
