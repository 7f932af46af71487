using UnityEngine;

/// <summary>
/// Impact sounds: one of its clips at a volume that follows the strength, up to the SFX volume.
/// </summary>
public class GAMESfxMultiPlayer : MonoBehaviour
{
	public AudioClip[] clips;
	private AudioSource source;

	public void Play(float strength)
	{
		if (source == null)
			source = gameObject.AddComponent<AudioSource>();
		float volume = Mathf.Clamp01(strength) * (1 - PlayerPrefs.GetFloat("VolumeSFX"));
		source.PlayOneShot(clips[Random.Range(0, clips.Length)], volume);
	}
}
