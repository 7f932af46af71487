using UnityEngine;

/// <summary>
/// Plays its clip through the sound controller when sent PlaySFX.
/// </summary>
public class GAMESfxPlayer : MonoBehaviour
{
	public AudioClip clip;

	public void PlaySFX()
	{
		FindObjectOfType<GAMESfxController>().Play(clip);
	}
}
