/*
 * Asset mapping skill names to keys: only the exact, case-sensitive name "Stab" is mapped, to
 * keyBindingVariable, and any other name gives KeyCode.None.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "keyBinding", menuName = "Keybinding")]
public class keyBinding : ScriptableObject
{
    public KeyCode keyBindingVariable;

    public string jumpString;

    void OnEnable()
    {
   
    }

    public KeyCode SkillBindingKeys(string keyPress)
    {   
        if(keyPress == "Stab")
        {
            return keyBindingVariable;
        }
        return KeyCode.None;
    }
}
