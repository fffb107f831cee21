using UnityEngine;

/// <summary>
/// The sound player. There is no sound device here: a clip is named in the log and kept as
/// the last one played, and onEnd is called at once.
/// </summary>
public class SoundMgr
{
	static SoundMgr instance;
	public static SoundMgr Instance
	{
		get { return instance ?? (instance = new SoundMgr()); }
	}

	public string LastClip;

	public void PlayOneShot(Vector3 position, string dir, string clip, float volume = 1.0f, ArgCallback onEnd = null)
	{
		LastClip = dir + clip;
		Debug.Log("SoundMgr.PlayOneShot " + LastClip + " volume " + volume);
		if (onEnd != null)
		{
			onEnd(LastClip);
		}
	}
}
