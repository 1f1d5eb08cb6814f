/*
 * Keeps one inputManager across scenes and, each frame, asks the keyBinding asset which key is
 * bound to "Stab"; pressing it rebinds that skill to R.
 */
using UnityEngine;

public class inputManager : MonoBehaviour
{
    public keyBinding keyBinding;

    #region Singleton

    public static inputManager instance;

    private void OnEnable()
    {
        if (instance == null)
        {
            instance = this;
        }

        else if(instance != this)
        {
            // Destroy(this) removes only this component, not its GameObject.
            Destroy(this);
        }
        DontDestroyOnLoad(this);
    }
    #endregion

    void Awake()
    {
    
    }

    /// <summary>
    /// True only in the frame the bound key goes down.
    /// </summary>
    public bool SkillToBind(string key)
    {
        if(Input.GetKeyDown(keyBinding.SkillBindingKeys(key)))
        {
            return true;
        }
        return false;
    }

    // Update is called once per frame
    void Update()
    {
        if(SkillToBind("Stab"))
        {
            // After the first Stab press the binding becomes R, so from then on R triggers this
            // branch.
            keyBinding.keyBindingVariable = KeyCode.R;
            print("True");
        }
    }
}
