/*
 * Decides when the daily wheel-of-fortune bonus can be claimed. In Internet mode, Update starts a
 * coroutine that reads the current UTC time from a web service and turns it into a minute count.
 * The coroutine compares that count with the deadline stored as the Soomla item balance
 * "daily_Id". TimeToBonus moves that deadline forward, records the claim stage in "count_daily_Id"
 * and opens the wheel, which reads that stage to choose its spin. Setting rewriteLastTime to 0 or
 * more makes the next Update force the deadline balance to that value.
 */
using UnityEngine;
using System.Collections;
using Soomla.Store;

public class DailyRewardController : MonoBehaviour 
{
	/// <summary>
	/// Stages stored in the "count_daily_Id" balance: 0 before any claim, 2 after the first claim
	/// and 3 after later ones.
	/// </summary>
	public const int NoRun = 0;
	public const int FirstRun = 1;
	public const int use10m = 2;
	public const int use4h = 3;

	public enum DailyRewardType { Internet, None }
	public enum ConnectType {NotConnected, Connecting, Ok}
	public int howManyDailys;
	public DailyRewardType dailyReward;
	public ConnectType connectType;
	/// <summary>
	/// Both are minute counts: currentTime comes from the server and lastTime is the stored
	/// deadline, which TimeToBonus briefly reuses for the amount to add.
	/// </summary>
	public float lastTime;
	public float currentTime;
	public Vector2 nextBonus;
	public bool timeToBonus = false;
	public WWW www;
	public GameObject wheelOfFortune;

	/// <summary>
	/// Negative means idle; a value of 0 or more is applied once by ResetLastTime.
	/// </summary>
	public int rewriteLastTime;

	void Start()
	{
		Messenger.AddListener("Daily", None);
		connectType = ConnectType.NotConnected;
        Application.runInBackground = false;
        SoomlaHelper.UpdateMoney(0);
	}

	void Restart()
	{
		connectType = ConnectType.NotConnected;
	}

	void  Update() 
	{
		// A reply that can't be read resets the state to NotConnected, so the fetch is retried on
		// the next frame.
		if(connectType == ConnectType.NotConnected && dailyReward == DailyRewardType.Internet)
		{
			Internet();
		}

		if(rewriteLastTime > -1)
		{
			ResetLastTime();
		}
	}
	// Nuber Of Rewards
	public void TimeToBonus()
	{
		howManyDailys = StoreInventory.GetItemBalance("count_daily_Id");
		timeToBonus = false;

		// The first claim puts the next bonus 10 minutes away; every later claim puts it 4 hours
		// away.
		if(howManyDailys == NoRun)
		{
			howManyDailys = use10m;
			nextBonus = new Vector2(0f, 10f);
		}
		else
		{
			howManyDailys = use4h;
            nextBonus = new Vector2(4f, 0f);
		}

		// GiveItem adds to the balance, so the amount given is the new deadline minus the old one.
		// Example: balance 8727000, now 8727030, 4 h → 8727030 + 240 - 8727000 = 270, which leaves
		// the balance at 8727270.
		lastTime = Mathf.FloorToInt(currentTime + nextBonus.x*60f + nextBonus.y - lastTime);

		StoreInventory.GiveItem("daily_Id", (int)lastTime);

		SoomlaHelper.SetBalance(howManyDailys, "count_daily_Id");

		wheelOfFortune.SetActive(true);
	}

	void Internet()
	{
		connectType = ConnectType.Connecting;

		StartCoroutine(GetTimeFromServer());
	}

	IEnumerator GetTimeFromServer()
	{
		www = new WWW("http://www.timeapi.org/utc/now?\\D-\\I:\\M");
        yield return www;

		if(www.isDone)
		{
	        string s = www.text;
	        // Only a reply laid out as MM/DD/YY-HH:MM is read; any other reply (empty, or a page
	        // starting with '<') counts as no connection.
	        if(System.Text.RegularExpressions.Regex.IsMatch(s, @"^[0-9]{2}/[0-9]{2}/[0-9]{2}-[0-9]{2}:[0-9]{2}"))
	        {
	            Vector3 vDate;

	            // Fields are read at fixed character positions.
	            vDate.x = int.Parse(s[0] + string.Empty + s[1]);
	            vDate.y = int.Parse(s[3] + string.Empty + s[4]);
	            vDate.z = int.Parse(s[6] + string.Empty + s[7]);

	            Vector2 vTime;

	            vTime.x = int.Parse(s[9] + string.Empty + s[10]);
	            vTime.y = int.Parse(s[12] + string.Empty + s[13]);

	            // Minutes since an epoch that treats every month as 31 days; 03/15/16-10:30 gives
	            // (93 + 15 + 5952)·1440 + 630 = 8727030.
	            currentTime = (vDate.x*31 + vDate.y + vDate.z*12*31)*24*60 + (vTime.x*60 + vTime.y);

                lastTime = StoreInventory.GetItemBalance("daily_Id");

                // A deadline already in the past means a bonus can be claimed.
                timeToBonus = lastTime < currentTime;

	            connectType = ConnectType.Ok;         
	        }
	        else
	        {
				connectType = ConnectType.NotConnected;
			} 
		}
	}

	void None()
	{
		// Makes Nothing
	}

	// Resetting timer after restart
	void ResetLastTime()
	{
		int balance = StoreInventory.GetItemBalance("daily_Id");

		// The store only adds or takes items, so the difference is applied in whichever direction
		// reaches the target exactly.
		if(rewriteLastTime < balance)
		{
			StoreInventory.TakeItem("daily_Id", balance - rewriteLastTime);
		}
		if(rewriteLastTime > balance)
		{
			StoreInventory.GiveItem("daily_Id", rewriteLastTime - balance);
		}

		rewriteLastTime = -1;
	}
}
