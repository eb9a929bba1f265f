using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays music on one AudioSource of its own object, and each sound on an AudioSource kept per key
/// on a child object placed where the sound is made. Sounds follow SoundStatus and SoundsVolume,
/// music MusciStatus and MusicVolume: read from the sibling ConfigurationService when it first
/// plays (it may wake before that service does), then kept by IOnAudioPreferenceChanged.
/// </summary>
public class AudioService : Service, IOnAudioPreferenceChanged
{
    [SerializeField]
    private AudioClip _menuTheme;

    private AudioSource _music;
    private readonly Dictionary<string, AudioSource> _sounds = new Dictionary<string, AudioSource>();

    private bool _preferencesRead;
    private bool _musicOn = true;
    private bool _soundOn = true;
    private float _musicVolume = 1f;
    private float _soundVolume = 1f;

    private void Awake()
    {
        _music = GetComponent<AudioSource>();
        if (_music == null)
        {
            _music = gameObject.AddComponent<AudioSource>();
        }
        _music.loop = true;
    }

    public override void Execute()
    {
    }

    public void PlayMenuTheme()
    {
        PlayMusic(true, _menuTheme);
    }

    /// <summary>
    /// play false stops the music. The clip already playing is left running, not restarted.
    /// </summary>
    public void PlayMusic(bool play, AudioClip clip)
    {
        ReadPreferences();
        if (!play)
        {
            _music.Stop();
            return;
        }
        if (_music.isPlaying && _music.clip == clip)
        {
            return;
        }
        _music.clip = clip;
        ApplyMusic();
        _music.Play();
    }

    public void PlaySound(bool play, string key, bool loop, AudioClip clip)
    {
        PlaySound(play, key, loop, clip, transform.position);
    }

    /// <summary>
    /// play true (re)starts the key's sound at position; false stops it.
    /// </summary>
    public void PlaySound(bool play, string key, bool loop, AudioClip clip, Vector3 position)
    {
        ReadPreferences();
        AudioSource source;
        if (!_sounds.TryGetValue(key, out source) || source == null)
        {
            if (!play)
            {
                return;
            }
            GameObject holder = new GameObject(key);
            holder.transform.parent = transform;
            source = holder.AddComponent<AudioSource>();
            _sounds[key] = source;
        }
        if (!play)
        {
            source.Stop();
            return;
        }
        source.transform.position = position;
        source.clip = clip;
        source.loop = loop;
        ApplySound(source);
        source.Play();
    }

    public void OnSoundStatusChanged(bool state)
    {
        ReadPreferences();
        _soundOn = state;
        ApplySounds();
    }

    public void OnMusicStatusChanged(bool state)
    {
        ReadPreferences();
        _musicOn = state;
        ApplyMusic();
    }

    public void OnSoundVolumeChanged(float value)
    {
        ReadPreferences();
        _soundVolume = value;
        ApplySounds();
    }

    public void OnMusicVolumeChanged(float value)
    {
        ReadPreferences();
        _musicVolume = value;
        ApplyMusic();
    }

    private void ReadPreferences()
    {
        if (_preferencesRead || transform.parent == null)
        {
            return;
        }
        ConfigurationService conf = transform.parent.GetComponentInChildren<ConfigurationService>();
        if (conf == null)
        {
            return;
        }
        _preferencesRead = true;
        _musicOn = conf.MusciStatus;
        _soundOn = conf.SoundStatus;
        _musicVolume = conf.MusicVolume;
        _soundVolume = conf.SoundsVolume;
    }

    private void ApplyMusic()
    {
        _music.volume = _musicVolume;
        _music.mute = !_musicOn;
    }

    private void ApplySounds()
    {
        foreach (AudioSource source in _sounds.Values)
        {
            if (source != null)
            {
                ApplySound(source);
            }
        }
    }

    private void ApplySound(AudioSource source)
    {
        source.volume = _soundVolume;
        source.mute = !_soundOn;
    }
}
