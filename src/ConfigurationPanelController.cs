/*
 * Binds the settings panel to ConfigurationService. Start copies the saved volumes into the
 * sliders and shows each button's first child as a muted marker. Button clicks and slider setters
 * then write changes back through the service fetched in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfigurationPanelController : MonoBehaviour{
    [SerializeField]
    private Slider _musicSlider;
    [SerializeField]
    private Slider _soundSlider;
    [SerializeField]
    private Button _musicButton;
    [SerializeField]
    private Button _soundButton;

    private ConfigurationService _configurationService;

    private void Start(){
        _configurationService = ServiceManager.GetInstance().GetService<ConfigurationService>();
        SetSavedPreference();
    }
    private void SetSavedPreference(){
        _musicSlider.value 	= _configurationService.MusicVolume;
        _soundSlider.value 	= _configurationService.SoundsVolume;
        
        // The marker child is active when the status is false, so it shows the muted state.
        _musicButton.transform.GetChild(0).gameObject.SetActive(!_configurationService.MusciStatus);
        _soundButton.transform.GetChild(0).gameObject.SetActive(!_configurationService.SoundStatus);
    }
    
    public void OnMusicClicked()
    {
        bool buttonState = _musicButton.transform.GetChild(0).gameObject.activeSelf;
        _musicButton.transform.GetChild(0).gameObject.SetActive(!buttonState);
        // The marker's old state becomes the new status: a visible marker (muted) turns music on
        // and the marker is hidden, and the reverse.
        _configurationService.MusciStatus = buttonState;
    }
    
    public void OnSoundClicked()
    {
        bool buttonState = _soundButton.transform.GetChild(0).gameObject.activeSelf;
        _soundButton.transform.GetChild(0).gameObject.SetActive(!buttonState);
        _configurationService.SoundStatus = buttonState;
    }

    /// <summary>
    /// Write-only properties that take a slider value and pass it straight to the service.
    /// </summary>
    public float OnMusicValueChanged
    {
        set
        {
            _configurationService.MusicVolume = value;
        }
    }

    public float OnSoundValueChanged
    {
        set
        {
            _configurationService.SoundsVolume = value;
        }
    }
}
