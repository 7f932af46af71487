/*
 * Volume menu that keeps the music and SFX levels in 0..1, changes them in steps of 0.2 and lights
 * five bands for each. Prefs store 1 minus the level, so a missing key (0) reads as full volume.
 * On disable it saves the levels and asks the sound controllers to reload.
 */
using UnityEngine;

public class OptionsController : MonoBehaviour {
	
	public GameObject[] bandsMusic;
	public GameObject[] bandsSFX;

	public float volS;

	public float volM;

	public OptionsController ()
	{
	}
	
	public void AddMusic()
	{
		volM = Mathf.Clamp01(volM+0.2f);
	}
	
	public void AddSFX()
	{
		volS = Mathf.Clamp01(volS+0.2f);
	}
	
	public void SubMusic()
	{
		volM = Mathf.Clamp01(volM-0.2f);
	}
	
	public void SubSFX()
	{
		volS = Mathf.Clamp01(volS-0.2f);
	}
	
	void Start()
	{
		OnEnable ();
	}
	
	void OnEnable()
	{
		volS = 1 - PlayerPrefs.GetFloat("VolumeSFX");
		volM = 1 - PlayerPrefs.GetFloat("VolumeMusic");
	}
	
	void Update()
	{
		for(int i = 0;i<5;i++)
		{
			// Lit bands are round(level × 5), so 0.6 lights 3; each band array needs at least five
			// entries.
			bandsMusic[i].SetActive(i<Mathf.RoundToInt(volM*5));
		}
		for(int i = 0;i<5;i++)
		{
			bandsSFX[i].SetActive(i<Mathf.RoundToInt(volS*5));
		}
	}
	
	void OnDisable()
	{
		PlayerPrefs.SetFloat("VolumeSFX", 1-volS);
		PlayerPrefs.SetFloat("VolumeMusic", 1-volM);
		PlayerPrefs.Save();
		FindObjectOfType<GAMESfxController>().SendMessage("Start");
		FindObjectOfType<GAMEMusicController> ().SendMessage ("UpdateVolume");
	}
}
