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

	public static void Pause()
	{
		instance.source.Pause();
	}

	public static void Resume()
	{
		instance.source.UnPause();
	}
}
