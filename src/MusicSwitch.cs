/*
 * Plays background music and sound effects through one persistent object that static callers reach
 * via This, which Start assigns. musicSwitch, soundSwitch and a first playAudio of a clip all
 * dereference This, so they need Start to have run. Music plays through the child "Music" source.
 * Each effect clip gets its own AudioSource, created on first play and cached by clip name in a
 * static dictionary, and soundSwitch turns the "Sound" source and every cached source on or off
 * together.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicSwitch : MonoBehaviour {

	/// <summary>
	/// Each non-negative value indexes BGClip, while None (-1) disables the music source and leaves
	/// its clip unchanged.
	/// </summary>
	public enum playMusicName {None=-1,BG,BG2}
	public static MusicSwitch This;
	public AudioClip[] BGClip;
	private AudioSource musicSource,soundSource;
	private AudioListener listener;
	private static bool soundClick = false;
	static Dictionary<string,AudioSource> audioDec =new Dictionary<string, AudioSource>();
	void Start () {
		This = this;
		listener = transform.Find("Sound").GetComponent<AudioListener>();
		musicSource = transform.Find("Music").GetComponent<AudioSource>();
		soundSource = transform.Find("Sound").GetComponent<AudioSource>();
		DontDestroyOnLoad(this);
	}


	//player music;
	public static void musicSwitch(playMusicName _name)
	{
		int num = (int)_name;
		This.musicSource.enabled = num >= 0;
		if(num >= 0)
		{
			if(num < This.BGClip.Length)
			{
				This.musicSource.clip = This.BGClip[num];
				// Play is skipped when the source is already playing, so a repeated call does not
				// restart the track.
				if(!This.musicSource.isPlaying)	
					This.musicSource.Play();
			}
			else
			{
				debug.LogError ("无此背景音乐");
			}
		}
	}

	public static void soundSwitch(bool b)
	{
		soundClick = b;
		if(b)
		{
			This.soundSource.enabled = true;
		}
		else
		{
			This.soundSource.enabled = false;
		}
		foreach(string str in audioDec.Keys)
		{
			audioDec[str].enabled = b;
		}
	}

	public static bool GetPlayMusic()
	{
		// An unset key reads as empty and gives false; any stored text that bool.Parse cannot
		// read, unlike "True", throws FormatException.
		if(PlayerPrefs.GetString("Toggle_Music") != string.Empty)
			return bool.Parse(PlayerPrefs.GetString("Toggle_Music"));
		return false;
	}
	
	public static bool GetPlaySound()
	{
		if(PlayerPrefs.GetString("Toggle_Sound") != string.Empty)
			return bool.Parse(PlayerPrefs.GetString("Toggle_Sound"));
		return false;
	}

	public static void playAudio(AudioClip playAudiao)
	{
		// The cache key is the clip name, so each clip passed here needs a distinct name.
		if(audioDec.ContainsKey(playAudiao.name))
		{	//已经创建了此AudioSource
			audioDec[playAudiao.name].Play();
		}
		else
		{
			AudioSource a = (new GameObject()).AddComponent<AudioSource>();
			a.transform.parent = This.transform;
			a.clip = playAudiao;
			audioDec.Add(playAudiao.name,a);
			a.playOnAwake = false;
			// A new source copies the last soundSwitch setting, so effects stay disabled while
			// sound is off.
			a.enabled = soundClick;
			a.Play();
		}
	}
	public static void stopAudio(AudioClip playAudiao)
	{
		if(audioDec.ContainsKey(playAudiao.name))
		{	//已经创建了此AudioSource
			audioDec[playAudiao.name].Stop();
		}
		else
		{
			debug.LogError("未播放过此音乐"+playAudiao.name);
		}
	}

	public static bool AudioIsPlay(AudioClip playAudiao)
	{
		if(audioDec.ContainsKey(playAudiao.name))
		{	//已经创建了此AudioSource
			return audioDec[playAudiao.name].isPlaying;
		}
		else
		{
			debug.LogError("未播放过此音乐"+playAudiao.name);
			return false;
		}
	}
}
