/*
 * Declares a MonoBehaviour component that holds no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FullScreenTest : MonoBehaviour
{
   
}
