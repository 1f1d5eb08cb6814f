using UnityEngine;

namespace _CalnoNex_NeverRage
{
    /// <summary>
    /// Singleton for this game client's object; it survives scene loads, and any later copy destroys
    /// its own game object.
    /// </summary>
    public class Client : MonoBehaviour
    {
        public static Client LocalClientInstance;

        void OnEnable()
        {
            Client_SingleTon();
        }

        void Client_SingleTon()
        {
            if (LocalClientInstance == null)
            {
                LocalClientInstance = this;
            }
            else if (LocalClientInstance != this)
            {
                Debug.Log("Destroying Client...There's another in the Scene");
                Destroy(this.gameObject);
                return;
            }
            DontDestroyOnLoad(this.gameObject);
        }
    }

}
