/*
 * Tilts the object about its x axis and reads that tilt back as a signed angle.
 */
using UnityEngine;

public class RotatePlayer : MonoBehaviour
{
    public void SetRotation(float amount)
    {
        transform.eulerAngles = new Vector3(transform.eulerAngles.x - amount, transform.eulerAngles.y, transform.eulerAngles.z);
    }

    public float GetAngle()
    {
        return CheckAngle(transform.eulerAngles.x); 
    }

    /// <summary>
    /// Maps 0..360 to -180..180: e.g. 350 gives 170, then -10; 30 gives -150, then 30.
    /// </summary>
    public float CheckAngle(float value)
    {
        float angle = value - 180f;
        if(angle > 0)
        {
            return angle - 180f;
        }
        return angle + 180f;
    }
}
