/*
 * Keeps one persistent sound player. The first instance survives scene loads and sets the global
 * volume from the MyMusic preference, and any later copy destroys itself. Playback methods select
 * a source by its index in the audios array.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

	public static SoundController instance;
	public AudioSource[] audios;

	void Awake()
	{
		if (instance)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
			instance = this;
			AudioListener.volume = PlayerPrefs.GetInt("MyMusic", 1);
		}
	}

	public void PlayMusic(int index, bool isRepeat = false)
	{
		audios [index].Play ();
		audios [index].loop = isRepeat;
	}
	public void PauseMusic(int index)
	{
		if (audios [index].isPlaying) {
			audios [index].Pause ();
		}
	}
	public void StopMusic(int index)
	{
		if (audios [index].isPlaying) {
			audios [index].Stop ();
		}
	}
	public void SetAudioClip(int index, AudioClip _clip, float _volume = 1f)
	{
		audios [index].clip = _clip;
		audios [index].volume = _volume;
	}
}
