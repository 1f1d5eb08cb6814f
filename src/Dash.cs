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
            // Each Left Shift press starts a separate wait, even while one is running.
            StartCoroutine(Cast());
        }
    }

    /// <summary>
    /// Only waits dashDuration. dashForce is not read here.
    /// </summary>
    IEnumerator Cast()
    {
        yield return new WaitForSeconds(dashDuration);
    }
}
