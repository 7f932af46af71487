/*
 * Runs the prize wheel window. OnEnable builds one icon per entry in prizes around the wheel.
 * Update keeps the buttons in step with the static isUsed, isSpinning and doAfterClose flags, and
 * works out from the wheel's angle which sector sits at the pointer. A spin coroutine turns the
 * wheel with a decaying power, then awards prizes[sector] through the prize shower component. The
 * two Open methods choose whether closing leads to the exit button or the restart button.
 */
using UnityEngine;
using System.Collections;
using Soomla.Store;

public class GUIWheelOfFortune : MonoBehaviour
{
	public enum DoAfterClose {Exit, Restart}
	
	public ButtonColorControler btnSpin;
	public ButtonColorControler btnBack, btnPlay;
	
	[SerializeField] private GameObject prefabJackpot;
    [SerializeField] private GameObject prefabMoney;

	public Transform tWheel;
	public Vector2 SpinRange;
    public float stopSpeed;

    public enum PrizeType { Money100, Money75, Money50, Jackpot }
	public int sector;
    [SerializeField] private float length = -1.85f;
    
	[Range(0,360)] 
	public float Z;
	
	public GameObject windowGameOver;
	
	public UINotification windowNotification;
	
	public static bool isUsed = false;
	public static bool isSpinning = false;
	private GoTweenConfig wheelTwin;

	public PrizeType[] prizes;

	public static DoAfterClose doAfterClose;
    private AudioSource sound;
    public AudioClip Sound;

    public GameObject prizeWindow;

	public void OpenAndRestart()
	{
		gameObject.SetActive(true);
		doAfterClose = DoAfterClose.Restart;
	}
	
	public void OpenAndExit()
	{
		gameObject.SetActive(true);
		doAfterClose = DoAfterClose.Exit;
	}
	
	private void OnEnable()
	{
		isUsed = false;
		isSpinning = false;
		
		btnSpin.LetMeShow();
		
		var wheel = transform.Find("Wheel");
		
		// Icons are only created while the wheel has no children, so opening the window again
		// reuses them.
		if(wheel.childCount==0)
		{
			float count = prizes.Length;
			float degrees = 0;

			foreach(PrizeType type in prizes)
			{	
				GameObject inst = null;

				switch(type)
				{
				case PrizeType.Jackpot:
					inst = Instantiate(prefabJackpot);
					break;
				default:
					inst = Instantiate(prefabMoney);
					// Money labels come from the enum name, e.g. Money75 gives "+75".
					inst.transform.FindChild("Text").GetComponent<tk2dTextMesh>().text = "+"+type.ToString().Replace("Money", string.Empty);
					break;
				}
				
				inst.transform.parent = wheel;				
				
				// Icons sit evenly on a circle of radius length; with 4 prizes their angles are 0,
				// 90, 180 and 270. With the default negative length, each icon lands on the
				// opposite side of its own angle.
				inst.transform.localPosition = new Vector3(Mathf.Cos(Mathf.Deg2Rad * degrees)*length,
				                                              Mathf.Sin(Mathf.Deg2Rad * degrees)*length,
				                                              0);				
				inst.transform.localEulerAngles = new Vector3(0, 0, degrees);

				degrees += 360 / count;
			}			
		}
	}
	
	private void Update()
	{
		btnBack.SetMe(isUsed && doAfterClose == DoAfterClose.Exit);
		btnPlay.SetMe(isUsed && doAfterClose == DoAfterClose.Restart);
		btnSpin.SetMe(!isSpinning && !isUsed);
		
		var delta = 360f / prizes.Length;
		// The sector index counts backwards from the angle and rounds to the nearest sector. With
		// 12 prizes (30° each), z = 45 gives floor(75/30) = 2, so the sector is 12 - 2 = 10; z = 0
		// gives sector 0.
		sector = (int)Mathf.Repeat(prizes.Length - Mathf.Floor((tWheel.eulerAngles.z + delta * 0.5f) / delta), prizes.Length);		
		
		// SpinMath leaves isSpinning set, so a stopped wheel keeps its final angle instead of
		// returning to Z.
		if(!isSpinning)
			tWheel.eulerAngles = new Vector3(0, 0, Z);
	}
	
	private void MathSpin()
    {	        
		isSpinning = true;
        InsertSound();
		StartCoroutine(SpinMath());
	}

    private void InsertSound()
    {
        // A new AudioSource is added for each spin and destroyed when the spin ends.
        sound = gameObject.AddComponent<AudioSource>();
        sound.clip = Sound;
        sound.loop = true;
        sound.Play();
    }

	private IEnumerator SpinMath()
	{
		int value = 0;
		float power = 0;
		// TimeToBonus stores stage use10m on the first claim, so that spin uses a fixed power and,
		// starting from angle Z, stops at about the same place. Otherwise power is a random
		// multiple of 30 (0–330) plus SpinRange turns times 360.
		if (StoreInventory.GetItemBalance("count_daily_Id") == DailyRewardController.use10m)
        {
			power = 23000;
		}
		else
		{
			value = Random.Range(0, 12);
			power = value * 30 + Random.Range(SpinRange.x, SpinRange.y) * 360;
		}
        // Each second the wheel advances power·0.01 degrees while power falls by stopSpeed. The
        // total turn is therefore about 0.01·P²/(2·stopSpeed), varying with frame timing. Pitch
        // follows power, so 23000 starts at 2.3.
        while (power > 0)
        {
            var delta = Mathf.Repeat(Time.deltaTime * power * 0.01f + tWheel.eulerAngles.z, 360);

            sound.pitch = power * 0.0001f;
			tWheel.eulerAngles = new Vector3(0, 0, delta);
			power -= Time.deltaTime * stopSpeed;
			yield return new WaitForEndOfFrame();
		}
		// Update has already computed sector from the final angle in this frame before the
		// coroutine resumes at end of frame.
		GetReward();
        Destroy(sound);
    }
	
	private void SetTwin()
    {
	}
	
	private bool GetReward()
    {
		btnSpin.LetMeHide();
		SendMessage("PlaySFX");
		SelectReward(prizes[sector]);
		
		return true;
	}

	/// <summary>
	/// Money prizes are reported to analytics; the jackpot only shows the character prize.
	/// </summary>
	private void SelectReward(PrizeType prize)
	{
		if(prize == PrizeType.Money100)
		{
			AnalyticsManager.WheelOfFortunePrize("Money100");
			GetComponent<GAMEWheelOfFortunePrizeShower>().ShowPrizeMoney(100);
		}
		if(prize == PrizeType.Money75)
		{
			AnalyticsManager.WheelOfFortunePrize("Money75");
			GetComponent<GAMEWheelOfFortunePrizeShower>().ShowPrizeMoney(75);
		}
		if(prize == PrizeType.Money50)
		{
			AnalyticsManager.WheelOfFortunePrize("Money50");
			GetComponent<GAMEWheelOfFortunePrizeShower>().ShowPrizeMoney(50);
		}
		if(prize == PrizeType.Jackpot)
		{
			GetComponent<GAMEWheelOfFortunePrizeShower>().ShowPrizeChar();
		}
	}
	
	public void OpenGameOverWindow()
	{
		windowGameOver.SetActive(true);
		gameObject.SetActive(false);
	}
	
	public void ExitToMainMenu()
	{
		gameObject.SetActive(false);
		
		windowNotification.Menu();
	}
	
	public void RestartGame()
	{
		gameObject.SetActive(false);
		
		windowNotification.Restart();
	}
}
