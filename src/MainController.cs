/*
 * Drives the game loop and holds the static dead and pause flags that obstacles read. On its first
 * Update it invokes Restartable once; after that it waits, doing nothing, until the mouse button
 * is held, then enables digging and refreshes every Updatable each frame. Pause, UnPause and
 * SetDead switch the static flags along with digging and music.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainController : MonoBehaviour
{
	private bool lastPause;

	private bool play;

	private List<UpdatableMethod> updatable;

	public static bool isDead;

	private static bool _isPaused;

	private bool restart = true;

	public static bool isPause
	{
		get
		{
			return MainController._isPaused;
		}
		private set
		{
			MainController._isPaused = value;
		}
	}

	/// <summary>
	/// Reports whether play has not begun yet, which is separate from the static isPause flag.
	/// </summary>
	public bool IsPaused
	{
		get
		{
			return !this.play;
		}
	}

	private void Start()
	{
		this.updatable = Updatable.All(true);
		Messenger.AddListener("click", new Callback(this.DoNothing));
	}

	private void DoNothing()
	{
	}

	private void Update()
	{
		// Runs once, on the first frame; Restart leaves this flag alone, so it does not run this
		// step again.
		if (this.restart)
		{
			Restartable.Invoke();
			this.restart = false;
		}
		if (MainController.isPause)
		{
			return;
		}
		// Holding mouse button 0 leaves the waiting state; until then no Updatable is refreshed.
		if (!this.play)
		{
			if (Input.GetMouseButton(0))
			{
				this.play = true;
				MainController.DigEnabler();
			}
			return;
		}
		Updatable.Refresh(this.updatable, Time.deltaTime);
	}

	private static void DigEnabler()
	{
		UnityEngine.Object.FindObjectOfType<TouchDigging>().canDig = true;
	}

	public void Restart()
	{
		this.play = false;
		MainController.isPause = false;
		Time.timeScale = 1f;
		InGameMenuController.Show("UIInGame");
		MainController.isDead = false;
	}

	public static void Pause()
	{
		MainController.isPause = true;
		UnityEngine.Object.FindObjectOfType<TouchDigging>().canDig = false;
		if (UnityEngine.Object.FindObjectOfType<GAMEMusicController>() != null)
		{
			GAMEMusicController.Pause();
		}
		// Passing 0 adds nothing to the balance.
		SoomlaHelper.UpdateMoney(0, false);
	}

	public static void UnPause()
	{
		MainController.isPause = false;
		MainController.DigEnabler();
		GAMEMusicController.Resume();
	}

	public static void SetDead()
	{
		MainController.isDead = true;
		if (UnityEngine.Object.FindObjectOfType<GAMEMusicController>() != null)
		{
			GAMEMusicController.Pause();
		}
	}
}
