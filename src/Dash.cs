using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Dash : MonoBehaviour
{
    [SerializeField]
    private float dashForce;
    [SerializeField]
    private float dashDuration;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            // Each Left Shift press starts a separate dash, even while one is running.
            StartCoroutine(Cast());
        }
    }

    /// <summary>
    /// Moves the object along its forward at dashForce units a second while dashDuration lasts.
    /// </summary>
    IEnumerator Cast()
    {
        float endTime = Time.time + dashDuration;
        while (Time.time < endTime)
        {
            transform.Translate(transform.forward * dashForce * Time.deltaTime, Space.World);
            yield return null;
        }
    }
}
