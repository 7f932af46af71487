/*
 * Runs the main menu. On Start it plays a click sound for each "click" message and leaves only
 * mainMenu active among menuContainer's children. ForceLoadScene loads the "Game" scene, and
 * OnClearAllData deletes all PlayerPrefs.
 */
using UnityEngine;

public class UIMainMenuManager : MonoBehaviour
{
	private GAMESfxController sound;
	public AudioClip clip;
	public GameObject mainMenu;
	public Transform menuContainer;
	private void Awake()
	{
	}

	void Start()
	{
		Messenger.AddListener("click", Click);
		sound = FindObjectOfType<GAMESfxController>();
		for (int i = 0; i < menuContainer.childCount; i++)
		{
			// Each child is active only if it is the mainMenu object.
			menuContainer.GetChild(i).gameObject.SetActive(menuContainer.GetChild(i).gameObject == mainMenu);
		}
	}

	public void Click()
	{
		sound.Play(clip);
	}

	public static void ForceLoadScene()
	{
		Application.LoadLevel("Game");
	}

	public void OnClearAllData()
	{
		PlayerPrefs.DeleteAll();
	}
	// Update is called once per frame
	void Update()
	{

	}
}
