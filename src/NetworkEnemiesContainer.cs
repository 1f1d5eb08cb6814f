using UnityEngine;

/// <summary>
/// Both Unity messages are empty, so the component has no behaviour.
/// </summary>
public class NetworkEnemiesContainer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
