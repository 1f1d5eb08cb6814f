/*
 * Holds an Inspector-assigned DataBase reference; its Update method has an empty body.
 */
using UnityEngine;

namespace _CalnoNex_NeverRage
{
    public class PlayerAnimation : MonoBehaviour
    {
        public DataBase DataBase;
        void Update()
        {

        }
    }
}
