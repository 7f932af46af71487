/*
 * On enable, shows the run's score and compares it with the best score, kept as the store item
 * "bestScore_Id". When beaten, it raises that balance and posts the new best if signed in to
 * Google Play. Exit and restart first check the daily reward. If it is due, this window hides and
 * GUIWheelOfFortune.doAfterClose records whether to restart or exit afterwards. Otherwise
 * restarting goes to the prize machine when the balance is at least 100.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class UIGameOverController : MonoBehaviour
{
	[SerializeField]
	private tk2dTextMesh textScore;
	[SerializeField]
	private tk2dTextMesh textBestScore;
	public PrizeController prize;
	private ObscuredInt score = 0;
	private ObscuredInt best = 0;
	private void OnEnable()
	{
		score = PlayerController.Points;

		FindObjectOfType<GUIRateUsLoader>().CheckMe(PlayerPrefs.GetInt("numberOfChars"));

		textScore.text = score.ToString();
		best = Soomla.Store.StoreInventory.GetItemBalance("bestScore_Id");
		if (best < score)
		{
			// Gives only the difference, so the balance equals the new score; best 120 with score
			// 150 gives 30.
			Soomla.Store.StoreInventory.GiveItem("bestScore_Id", score - best);
			best = score;

			#region GooglePlay
			// IsAuthorized reads GooglePlayManager's static instance, so that manager must have
			// started.
			if (GooglePlayManager.IsAuthorized)
			{
				GooglePlayManager.PostScore(best);
			}
			#endregion
		}
		textBestScore.text = best.ToString();
	}

	private void Restart()
	{
		Restartable.Invoke();
	}

	public void Share()
	{
		AnalyticsManager.ShareDeath();
		Soomla.Profile.SoomlaProfile.MultiShare(string.Format(I2.Loc.ScriptLocalization.Get("ShareDeath"), textScore.text, textBestScore.text, Soomla.Store.WaterfallAssets.GOOGLE_PLAY_GAME_PATH), ScreenshotController.ScreenShotName());
	}

	public void TryToExit()
	{
		DailyRewardController drc = FindObjectOfType<DailyRewardController>();
		if (drc.timeToBonus)
		{
			gameObject.SetActive(false);
			// The daily bonus is triggered first, then doAfterClose is set for what follows.
			drc.TimeToBonus();
			OpenDailyAndExit();
		}
		else
		{
			Exit();
		}
	}

	public void RestartOrDaily()
	{
		DailyRewardController drc = FindObjectOfType<DailyRewardController>();
		if (drc.timeToBonus)
		{
			gameObject.SetActive(false);
			drc.TimeToBonus();
			OpenDailyAndRestart();
		}
		else
		{
			RestartOrPrize();
		}
	}

	public void RestartOrPrize()
	{
		// Called with 0 to get the balance, which is checked against the prize machine's 100-shell
		// cost.
		if (SoomlaHelper.UpdateMoney(0, false) >= 100)
		{
			prize.gameObject.SetActive(true);
			gameObject.SetActive(false);
		}
		else
		{
			Restart();
		}
	}

	private void Exit()
	{
		Application.LoadLevel("Menu");
	}

	public void Leaders()
	{
		#region GooglePlay
		if (GooglePlayManager.IsAuthorized)
		{
			GooglePlayManager.ShowLeaderBoard();
		}
		else
		{
			GooglePlayManager.Authorize();
		}
		#endregion
	}

	public void OpenDailyAndRestart()
	{
		GUIWheelOfFortune.doAfterClose = GUIWheelOfFortune.DoAfterClose.Restart;
	}

	public void OpenDailyAndExit()
	{
		GUIWheelOfFortune.doAfterClose = GUIWheelOfFortune.DoAfterClose.Exit;
	}
}
