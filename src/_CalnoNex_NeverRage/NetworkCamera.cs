using UnityEngine;

namespace _CalnoNex_NeverRage
{
    public class NetworkCamera : MonoBehaviour
    {

        public static GameObject NetworkCameraInstance;

        /// <summary>
        /// The last enabled instance wins; the reference is not cleared on disable or destroy.
        /// </summary>
        void OnEnable()
        {
            NetworkCameraInstance = this.gameObject;
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }

}
