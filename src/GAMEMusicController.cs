using UnityEngine;

/// <summary>
/// Plays the music in a loop at the music volume. PlayerPrefs "VolumeMusic" holds 1 - volume.
/// </summary>
public class GAMEMusicController : MonoBehaviour
{
	public AudioClip music;
	private AudioSource source;
	private static GAMEMusicController instance;

	void Awake()
	{
		instance = this;
		source = gameObject.AddComponent<AudioSource>();
		source.clip = music;
		source.loop = true;
	}

	void Start()
	{
		UpdateVolume();
		source.Play();
	}

	public void UpdateVolume()
	{
		source.volume = 1 - PlayerPrefs.GetFloat("VolumeMusic");
	}

	/// <summary>
	/// A restart or a new scene ends the pause that a death or the pause menu left.
	/// </summary>
	void Restart()
	{
		source.UnPause();
	}

	void OnLevelWasLoaded(int level)
	{
		source.UnPause();
	}

	public static void Pause()
	{
		instance.source.Pause();
	}

	public static void Resume()
	{
		instance.source.UnPause();
	}
}
