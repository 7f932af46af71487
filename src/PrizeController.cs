/*
 * Runs the prize machine. CheckMoney tests the "currency_shell" balance against 100: below that it
 * plays an error sound, otherwise it charges 100 and starts the red ball animation. SpinLines sets
 * each line's target, and Update polls the lines while spinning. Once no line is running,
 * ShowPrize plays a tween chain in two stages. The first stage drops the box and calls
 * PlayPrizeAnimation, which grants a random Open character and instantiates it under the icon. The
 * second stage grows the prize and beams, then EndOfAnimation unblocks the buttons and takes a
 * screenshot centred on the character.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Контроль призового автомата
/// </summary>
public class PrizeController : MonoBehaviour
{
	[SerializeField]
	private GameObject screenshotCanvas;
	public MachineLine[] _lines;
	private bool isBlockButtons = false;
	public bool isSpin = false;
	private bool isPlayed = false;
	private CharacterStockController CSC;
	public ButtonColorControler buttonExit;
	public ButtonColorControler buttonTurn;
	public ButtonColorControler buttonPlay;
	public ButtonColorControler buttonShare;
	public ButtonColorControler errorMsg;
	public ButtonColorControler buttonFreeMoney;
	public MachineRedBallController buttonRedBall;
	private BoxCollider buttonRedBallBox;
	public tk2dTextMesh moneyText;
	private int lineInSpin;
	public tk2dSprite boxNorm;
	public Transform boxTransform;
	public tk2dSpriteAnimator boxAnim;
	public tk2dUIMask prizeBoxMask;
	public Transform prizeTransform;
	public Transform icon;
	public tk2dSprite prizeIco;
	public GameObject beam1;
	public GameObject beam2;
	public int ownedChar;
	private ObscuredInt money;
	public AudioClip errorClip;

	private GoTweenChain tweenPrize;

	void OnEnable()
	{
		// Start runs here by hand and is also run by Unity after the first enable, so setup
		// repeats on each enable.
		Start();
		InitializeWindow();
	}

	void Start()
	{
		// Инициализация анимации
		InitAnimation();
		CSC = FindObjectOfType<CharacterStockController>();
		buttonRedBallBox = buttonRedBall.GetComponent<BoxCollider>();
		UpdateMoney();
		Messenger.AddListener("Soomla:UpdateMoney", UpdateMoney);
	}

	void InitAnimation()
	{
		beam1.GetComponent<tk2dSprite>().scale = Vector3.zero;
		beam2.GetComponent<tk2dSprite>().scale = Vector3.zero;
		// Анимация крышки сундука
		if (tweenPrize == null)
		{
			tweenPrize = new GoTweenChain();
			// The first flow moves the box to local y -3.75 and scales its sprite to 1.5 over 0.25
			// s, then calls PlayPrizeAnimation. The second flow runs after it: it raises the prize
			// to y 2, grows the icon to 2.2 and both beams to 1.75, and the second beam's end
			// calls EndOfAnimation.
			tweenPrize
			.append(
				new GoTweenFlow()
				.insert(
					0
					, Go.to(
						boxTransform
						, 0.25f
						, new GoTweenConfig()
						.vector3YProp("localPosition", -3.75f).onIterationEnd(PlayPrizeAnimation)
					)
				)
				.insert(0, Go.to(boxTransform.GetComponent<tk2dSprite>(), 0.25f, new GoTweenConfig().vector3Prop("scale", new Vector3(1.5f,1.5f,1f))))
				)
			.append(
				new GoTweenFlow()
				.insert(0.25f, Go.to(prizeTransform, 0.6f, new GoTweenConfig().vector3YProp("localPosition", 2f).setEaseType(GoEaseType.SineOut)))
				.insert(0.35f, Go.to(icon, 0.75f, new GoTweenConfig().vector3Prop("localScale", new Vector3(2.2f, 2.2f, 2.2f)).setEaseType(GoEaseType.SineOut)))
				.insert(0.25f, Go.to(beam1.GetComponent<tk2dSprite>(), 0.75f, new GoTweenConfig().vector3Prop("scale", new Vector3(1.75f, 1.75f, 1.75f)).setEaseType(GoEaseType.SineOut)))
				.insert(0.25f, Go.to(beam2.GetComponent<tk2dSprite>(), 0.75f, new GoTweenConfig().vector3Prop("scale", new Vector3(1.75f, 1.75f, 1.75f)).setEaseType(GoEaseType.SineOut).onIterationEnd(EndOfAnimation)))
			)
			;
			tweenPrize.pause();
		}

	}
	// Update is called once per frame
	void Update()
	{
		moneyText.text = "" + money;
		buttonExit.SetMe(!isBlockButtons);
		// Turning needs at least 100 shells, the same amount RunMachine charges.
		buttonTurn.SetMe(money >= 100 && !isBlockButtons && !isPlayed);
		buttonPlay.SetMe(isPlayed);
		buttonShare.SetMe(isPlayed);
		// The red ball's collider follows the same rule, so it can only be pressed when the turn
		// button is enabled.
		buttonRedBallBox.enabled = money >= 100 && !isBlockButtons && !isPlayed;
		buttonFreeMoney.SetMe(!isBlockButtons);
		if (isSpin)
		{
			lineInSpin = 0;
			foreach (MachineLine line in _lines)
			{
				if (line.IsRunning)
				{
					lineInSpin++;
				}
			}
			// ShowPrize clears isSpin, so the prize shows once per spin.
			if (lineInSpin == 0)
			{
				ShowPrize();
			}
		}
	}
	/// <summary>
	/// Конец анимации выпадения
	/// </summary>
	public void PlayPrizeAnimation(AbstractGoTween t)
	{
		// SendMessage reaches the components on this same object.
		SendMessage("PlaySFX");
		buttonRedBall.SendMessage("StopSound");
		boxNorm.enabled = false;
		boxAnim.enabled = true;
		boxAnim.Play();
		prizeBoxMask.enabled = false;
		bool isGood = false;
		// Keeps drawing until it lands on an Open character; with none Open, nothing is won.
		while (!isGood && Array.Exists(CSC.chars, c => c.lockType == Character.LockType.Open))
		{
			ownedChar = UnityEngine.Random.Range(0, CSC.chars.Length);
			isGood = CSC.chars[ownedChar].lockType == Character.LockType.Open;
		}
		// With no Open character, the prize object stays hidden and nothing is granted.
		if (!isGood)
		{
			return;
		}
		prizeTransform.gameObject.SetActive(true);
		CSC.WinChar(ownedChar);
		SetPrefab();
		AnalyticsManager.FreeCharacter(CSC.chars[ownedChar].name);
	}

	public void EndOfAnimation(AbstractGoTween t)
	{
		buttonTurn.LetMeHide();
		isPlayed = true;
		isBlockButtons = false;


		//Global bounds
		var b = new Bounds(icon.position, Vector3.zero);
		var sprites = icon.GetComponentsInChildren<tk2dSprite>();

		// Each sprite's bounds are moved to its world position before merging, so the screenshot
		// is centred on the whole character. The bounds start at the icon that holds it.
		foreach (var c in sprites)
		{
			var r = c.GetBounds();
			r.center = c.transform.position;
			b.Encapsulate(r);
		}

		// The screenshot is taken through the camera tagged "UICamera", using screenshotCanvas.
		ScreenshotController.Take(b.center, GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>(), screenshotCanvas, 1f);
	}

	void ShowPrize()
	{
		prizeBoxMask.enabled = true;
		isSpin = false;
		boxTransform.gameObject.SetActive(true);
		// Replays the whole chain from time zero on each spin.
		tweenPrize.goToAndPlay(0);
		boxNorm.enabled = true;
		boxAnim.Stop();
		boxAnim.enabled = false;
	}
	[ContextMenu("FreeRun")]
	void RunMachine()
	{
		InitializeWindow();
		// Charges 100 shells and keeps the balance returned by UpdateMoney for the display.
		money = SoomlaHelper.UpdateMoney(-100, false);
		isBlockButtons = true;
		buttonRedBall.StartAnimation();
	}

	public void SpinLines()
	{
		isSpin = true;
		// Every line gets the same random offset plus 2 to 4 of its own full cycles, since the
		// upper bound of Range is excluded. For example, offset 3, Quanity 10 and multiplier 4
		// give Prize 43.
		int quanity = UnityEngine.Random.Range(0, _lines[0].Quanity);
		foreach (MachineLine line in _lines)
		{
			line.Prize = quanity + (UnityEngine.Random.Range(2, 5) * line.Quanity);
		}
	}

	void InitializeWindow()
	{
		isBlockButtons = false;
		isSpin = false;
		isPlayed = false;

		errorMsg.SetMe(false);

		buttonTurn.LetMeShow();
		// Ties the closed-box sprite to whether this component is enabled.
		boxNorm.enabled = enabled;
		boxNorm.SetSprite(12);
		boxTransform.gameObject.SetActive(false);
		boxAnim.enabled = false;
		prizeTransform.gameObject.SetActive(false);
		prizeIco.scale = new UnityEngine.Vector3(0.5f, 0.5f, 1);
		beam1.SetActive(true);
		beam2.SetActive(true);
		// Removes the previous character prefab; only the first child is destroyed.
		if (icon.childCount > 0)
		{
			Destroy(icon.GetChild(0).gameObject);
		}
		buttonRedBall.EndAnimation(null);
	}

	Transform SetPrefab()
	{
		Transform t = Instantiate(CSC.chars[ownedChar].animatedPrefub).transform;
		t.SetParent(icon);
		// Layer 5 goes on the root and its direct children only.
		t.gameObject.layer = 5;
		for (int i = 0; i < t.childCount; i++)
		{
			t.GetChild(i).gameObject.layer = 5;
		}
		t.localPosition = Vector3.zero;
		t.localScale = Vector3.one;
		t.name = "Animation";
		return t;
	}

	public void PlayThisChar()
	{
		AnalyticsManager.SelectCharacter(CSC.chars[ownedChar].name);
		UIMainMenuManager.ForceLoadScene();
	}

	public void ShareNewPers()
	{
		var name = CSC.chars[ownedChar].name;
		// Upper-cases the first letter and lower-cases the rest, so "bOB" becomes "Bob".
		name = name.ToUpper().Substring(0, 1) + name.ToLower().Remove(0, 1);
		// The localized "ShareCharacter" text gets the name as {0} and the store page path as {1},
		// and the screenshot file is shared with it.
		Soomla.Profile.SoomlaProfile.MultiShare(string.Format(I2.Loc.ScriptLocalization.Get("ShareCharacter"), name, Soomla.Store.WaterfallAssets.GOOGLE_PLAY_GAME_PATH), ScreenshotController.ScreenShotName());
		AnalyticsManager.ShareCharacter(CSC.chars[ownedChar].name);
	}

	public void CheckMoney()
	{
		money = SoomlaHelper.GetBalance("currency_shell");
		if (money < 100)
		{
			ShowErrorMessage();
		}
		else
		{
			RunMachine();
		}
	}

	/// <summary>
	/// CheckMoney uses this overload, which only plays the error clip.
	/// </summary>
	void ShowErrorMessage()
	{
		FindObjectOfType<GAMESfxController>().Play(errorClip);
	}

	/// <summary>
	/// This overload blocks the buttons and shows errorMsg until HideErrorMessage is called.
	/// </summary>
	void ShowErrorMessage(bool isShowWindow)
	{
		isBlockButtons = true;
		errorMsg.SetMe(true);
	}

	public void HideErrorMessage()
	{
		isBlockButtons = false;
		errorMsg.SetMe(false);
	}

	public void SelectChar()
	{
	}

	public void Restart()
	{
		Restartable.Invoke();
	}

	private void UpdateMoney()
	{
		money = SoomlaHelper.GetBalance("currency_shell");
	}
}
