using UnityEngine;

/// <summary>
/// Plays effects at the SFX volume. PlayerPrefs "VolumeSFX" holds 1 - volume.
/// </summary>
public class GAMESfxController : MonoBehaviour
{
	public float volume = 1f;
	private AudioSource source;

	void Start()
	{
		if (source == null)
			source = gameObject.AddComponent<AudioSource>();
		volume = 1 - PlayerPrefs.GetFloat("VolumeSFX");
	}

	public void Play(AudioClip clip)
	{
		source.PlayOneShot(clip, volume);
	}
}
