/*
 * Handles the pause menu buttons: Restart invokes Restartable, Resume shows the in-game UI and
 * unpauses, and Exit loads the Menu scene.
 */
using UnityEngine;

public class UIPauseController : MonoBehaviour
{
	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	public void Restart()
	{
		Restartable.Invoke();
	}

	public void Resume()
	{
		InGameMenuController.Show("UIInGame");
		MainController.UnPause();
	}

	public void Exit()
	{
		Application.LoadLevel("Menu");
	}
}
