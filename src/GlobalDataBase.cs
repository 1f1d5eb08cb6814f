/*
 * Plain value struct holding one remote player's input vector, running flag and speed settings for
 * smoothed movement.
 */
using UnityEngine;

public struct GlobalDataBase
{
    public string AccountName;
    public string PlayerID;
    public Vector2 vector_data;
    public bool isRunning;
    public float walkSpeed;
    public float runSpeed;
    public float speedSmoothTime;
    public float speedSmoothVelocity;
}
