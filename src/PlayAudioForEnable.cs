using UnityEngine;

/// <summary>
/// Plays the audio clip whenever this object is enabled.
/// </summary>

public class PlayAudioForEnable : MonoBehaviour
{
	public AudioClip playAudio = null;
    public bool playOnAwake = true;


    void OnEnable()
    {
        // This runs on every enable, not just the first. A false flag or a missing clip plays
        // nothing.
        if (playOnAwake && playAudio)
        {
            NGUITools.PlaySound(playAudio);
        }
    }
}
