/*
 * Callbacks for audio settings: sound and music on/off states and their volume values.
 */
using UnityEngine;

public interface IOnAudioPreferenceChanged
{
    void OnSoundStatusChanged(bool state);
    void OnMusicStatusChanged(bool state);
    void OnSoundVolumeChanged(float value);
    void OnMusicVolumeChanged(float value);
}
