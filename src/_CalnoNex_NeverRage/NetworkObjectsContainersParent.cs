/*
 * Keeps one container object across scene loads. The first instance to be enabled registers itself
 * in the static field and is marked DontDestroyOnLoad. Any later instance destroys its whole
 * GameObject and returns before reaching that call.
 */
using UnityEngine;

namespace _CalnoNex_NeverRage
{
    public class NetworkObjectsContainersParent : MonoBehaviour
    {
        public static NetworkObjectsContainersParent localNetworkObjectsContainerParent;

        void OnEnable()
        {
            NetworkObjectContainer_SingleTon();
        }

        void NetworkObjectContainer_SingleTon()
        {
            if (localNetworkObjectsContainerParent == null)
            {
                localNetworkObjectsContainerParent = this;
            }
            else if (localNetworkObjectsContainerParent != this)
            {
                Debug.Log("Destroying NetworkObjectContainer...There's another in the Scene");
                Destroy(this.gameObject);
                return;
            }
            DontDestroyOnLoad(this.gameObject);
        }
    }

}
