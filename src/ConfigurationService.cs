using System;
using UnityEngine;

/// <summary>
/// Menu and level state for this run, and the audio preferences, which are kept in PlayerPrefs and
/// told to every IOnAudioPreferenceChanged beside this service under ServiceManager.
/// </summary>
public class ConfigurationService : Service
{
    public const string MusicVolumeKey = "MusicVolume";
    public const string SoundsVolumeKey = "SoundsVolume";
    public const string MusicStatusKey = "MusicStatus";
    public const string SoundStatusKey = "SoundStatus";

    private float _musicVolume = 1f;
    private float _soundsVolume = 1f;
    private bool _musicStatus = true;
    private bool _soundStatus = true;

    /// <summary>
    /// Read by PanelsController.Start after scene 0 loads: 2 opens the army panel, 3 the duel one.
    /// </summary>
    public int MenuCommand { get; set; }

    /// <summary>
    /// Level 1 is the first playable level; row 0 of LevelGoldTable is a placeholder.
    /// </summary>
    public int CurrentLevelCtl { get; set; } = 1;

    public int CurrentLevelDuel { get; set; } = 1;

    /// <summary>
    /// One status per LevelGoldTable row; index N gates the step from level N to N+1. Only the
    /// step to level 1 is open at first, and the last level leads nowhere (Developing).
    /// </summary>
    public LevelStatus[] LevelStatusesCtl { get; private set; }

    private void Awake()
    {
        LevelStatusesCtl = new LevelStatus[LevelGoldTable.LevelTableCTL.GetLength(0)];
        for (int i = 1; i < LevelStatusesCtl.Length; i++)
        {
            LevelStatusesCtl[i] = LevelStatus.Closed;
        }
        LevelStatusesCtl[0] = LevelStatus.Opened;
        LevelStatusesCtl[LevelStatusesCtl.Length - 1] = LevelStatus.Developing;

        _musicVolume = PlayerPrefs.GetFloat(MusicVolumeKey, _musicVolume);
        _soundsVolume = PlayerPrefs.GetFloat(SoundsVolumeKey, _soundsVolume);
        _musicStatus = PlayerPrefs.GetInt(MusicStatusKey, 1) != 0;
        _soundStatus = PlayerPrefs.GetInt(SoundStatusKey, 1) != 0;
    }

    public override void Execute()
    {
    }

    public float MusicVolume
    {
        get
        {
            return _musicVolume;
        }
        set
        {
            _musicVolume = value;
            PlayerPrefs.SetFloat(MusicVolumeKey, value);
            Tell(listener => listener.OnMusicVolumeChanged(value));
        }
    }

    public float SoundsVolume
    {
        get
        {
            return _soundsVolume;
        }
        set
        {
            _soundsVolume = value;
            PlayerPrefs.SetFloat(SoundsVolumeKey, value);
            Tell(listener => listener.OnSoundVolumeChanged(value));
        }
    }

    public bool MusciStatus
    {
        get
        {
            return _musicStatus;
        }
        set
        {
            _musicStatus = value;
            PlayerPrefs.SetInt(MusicStatusKey, value ? 1 : 0);
            Tell(listener => listener.OnMusicStatusChanged(value));
        }
    }

    public bool SoundStatus
    {
        get
        {
            return _soundStatus;
        }
        set
        {
            _soundStatus = value;
            PlayerPrefs.SetInt(SoundStatusKey, value ? 1 : 0);
            Tell(listener => listener.OnSoundStatusChanged(value));
        }
    }

    private void Tell(Action<IOnAudioPreferenceChanged> change)
    {
        Transform root = transform.parent != null ? transform.parent : transform;
        foreach (IOnAudioPreferenceChanged listener in root.GetComponentsInChildren<IOnAudioPreferenceChanged>())
        {
            change(listener);
        }
    }
}
