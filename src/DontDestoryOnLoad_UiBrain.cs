using UnityEngine;

/// <summary>
/// Keeps one instance alive across scene loads. Duplicates destroy their own object.
/// </summary>
public class DontDestoryOnLoad_UiBrain : MonoBehaviour
{
    /// <summary>
    /// Set by the first enabled instance and never cleared here.
    /// </summary>
    public static DontDestoryOnLoad_UiBrain DOL;

    public void OnEnable()
    {
        DontDestoryOnLoad_();
    }

    /// <summary>
    /// Making sure this object is not destroyed if more than one gameobject is 
    /// instaniated of this same object.
    /// </summary>
    private void DontDestoryOnLoad_()
    {
        if (DOL == null)
        {
            DOL = this;
        }

        else if (DOL != this)
        {
            Debug.Log("Dont own this PlayFabAuthenticator Script, and is not being destroyed");
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
}
