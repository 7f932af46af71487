/*
 * A star rating panel. Each SelectStarN sets the rating to N+1, logs it and lights that many of
 * the five star sprites. A rating of five opens the store page. Lower ratings open a mailto link
 * built from the escaped address and subject, but only when useMail is set.
 */
using UnityEngine;

public class RateUsController : MonoBehaviour
{

	public int CurrentRank = 0;
	//The text on the subject line
	public string mail;
	public string subject;
	//The email address that will receive the email
	public string email;
	public int starOn;
	public int starOff;
	int stars = 0;
	public tk2dSprite[] sprites;
	public bool useMail = false;

	void Start()
	{
		
	}

	public void SelectStar0()
	{
		stars = 1;
		ResetStars();
	}
	public void SelectStar1()
	{
		stars = 2;
		ResetStars();
	}
	public void SelectStar2()
	{
		stars = 3;
		ResetStars();
	}
	public void SelectStar3()
	{
		stars = 4;
		ResetStars();
	}
	public void SelectStar4()
	{
		stars = 5;
		ResetStars();
	}

	private void ResetStars()
	{
		AnalyticsManager.RateUs(stars.ToString());
		// Assumes the sprites array holds at least five entries.
		for (int i = 0; i < 5; i++)
		{
			sprites[i].SetSprite((i < stars) ? starOn : starOff);
		}
		if (stars == 5)
		{
			Application.OpenURL(Soomla.Store.WaterfallAssets.GOOGLE_PLAY_GAME_PATH);
		}
		else if (useMail)
		{
			Application.OpenURL("mailto:" + this.EscapeURLForEmail(this.email) + "?subject=" + this.EscapeURLForEmail(this.subject));
		}
	}
	private string EscapeURLForEmail(string url)
	{
		// mailto links do not read + as a space, so the + that EscapeURL produces for spaces is
		// swapped for %20.
		return WWW.EscapeURL(url).Replace("+", "%20");
	}

	void Update()
	{
	}

	private void CloseME()
	{
		this.gameObject.SetActive(false);
	}
}
