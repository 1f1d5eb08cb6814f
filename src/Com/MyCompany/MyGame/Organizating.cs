/*
 * Empty Unity component with no fields or behaviour of its own.
 */
using UnityEngine;


namespace Com.MyCompany.MyGame
{
    public class Organizating : MonoBehaviour
    {

    }
}
