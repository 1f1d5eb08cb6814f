/*
 * Binds settings UI controls to screen, quality and music settings. OnEnable subscribes each
 * control's change event to a handler and fills the resolution dropdown; each handler applies its
 * value at once and records it in gameSettings; OnDisable removes the listeners.
 */
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Plain data holder for the values the handlers last applied.
/// </summary>
public class GameSettings
{
    public bool fullscreen;
    public int textureQuality;
    public int antialiasing;
    public int vSync;
    public int resolutionIndex;
    public float musicVolume;
}

public class SettingManager : MonoBehaviour
{
    public Toggle fullscreenTogglé;

    public Dropdown resolutionDropdown;

    public Dropdown textureQualityDropdown;
    public Dropdown antialiasingDropdown;
    public Dropdown vSyncDropdown;

    public Slider musicVolumeSlider;
    public AudioSource MusicSource;

    public Resolution[] resolutions;

    public GameSettings gameSettings;

    
    private void OnEnable()
    {
        // A fresh GameSettings on every enable, so values recorded before a disable are lost.
        gameSettings = new GameSettings();
        // The delegates ignore the event argument; each handler reads the control's current value
        // itself.
        fullscreenTogglé.onValueChanged.AddListener(delegate
        {
            OnFullScreenToggle();
        });

        resolutionDropdown.onValueChanged.AddListener(delegate
        {
            OnResolutionChange();
        });

        textureQualityDropdown.onValueChanged.AddListener(delegate
        {
            OnTextureQualityChange();
        });

        antialiasingDropdown.onValueChanged.AddListener(delegate
        {
            OnAntialiasingChange();
        });

        vSyncDropdown.onValueChanged.AddListener(delegate
        {
            OnVSyncChange();
        });

        musicVolumeSlider.onValueChanged.AddListener(delegate
        {
            OnMusicVolumeChange();
        });

        // The options are rebuilt from this array, so dropdown indexes match it.
        resolutions = Screen.resolutions;
        // OnEnable runs on every enable, so clearing first keeps the option list from growing each
        // time.
        resolutionDropdown.ClearOptions();

        foreach (Resolution resolution in resolutions)
        {
            resolutionDropdown.options.Add(new Dropdown.OptionData(resolution.ToString()));
        }
    }

    /// <summary>
    /// RemoveAllListeners removes listeners added from code, including any from other scripts, but
    /// not those set in the Inspector.
    /// </summary>
    private void OnDisable()
    {
        // OnEnable adds the listeners again.
        fullscreenTogglé.onValueChanged.RemoveAllListeners();
        resolutionDropdown.onValueChanged.RemoveAllListeners();
        textureQualityDropdown.onValueChanged.RemoveAllListeners();
        antialiasingDropdown.onValueChanged.RemoveAllListeners();
        vSyncDropdown.onValueChanged.RemoveAllListeners();
        musicVolumeSlider.onValueChanged.RemoveAllListeners();
    }
    
    public void OnFullScreenToggle()
    {
        
        // Resolution changes later reuse Screen.fullScreen, so this choice carries into them.
        gameSettings.fullscreen = Screen.fullScreen = fullscreenTogglé.isOn;
    }

    public void OnResolutionChange()
    {
        gameSettings.resolutionIndex = resolutionDropdown.value;
        // Index i picks resolutions[i]; only its width and height are used, and the current
        // fullscreen state is kept.
        Screen.SetResolution(resolutions[resolutionDropdown.value].width
            ,resolutions[resolutionDropdown.value].height,Screen.fullScreen);
    }

    public void OnTextureQualityChange()
    {
         // The dropdown index is the texture limit: 0 full size, 1 half, 2 quarter.
         QualitySettings.masterTextureLimit = gameSettings.textureQuality = textureQualityDropdown.value;
    }
    public void OnAntialiasingChange()
    {
        // Index n gives 2 to the power n samples: 0 gives 1, 1 gives 2, 2 gives 4, 3 gives 8.
        QualitySettings.antiAliasing = gameSettings.antialiasing = (int)Mathf.Pow(2, antialiasingDropdown.value);
    }
    public void OnVSyncChange()
    {
        // The index is the vSyncCount: 0 off, 1 every vertical blank, 2 every second one.
        QualitySettings.vSyncCount = gameSettings.vSync = vSyncDropdown.value;
    }

    public void OnMusicVolumeChange()
    {
        // The slider value becomes the AudioSource volume directly, with no scaling.
        MusicSource.volume = gameSettings.musicVolume = musicVolumeSlider.value;
    }

    public void OnApplySetting()
    {

    }

}
