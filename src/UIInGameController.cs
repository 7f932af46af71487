/*
 * Shows the player's money and score during play. showMoney is a displayed count kept apart from
 * the stored balance: it is set from the balance at Start, on Restart and on each
 * Soomla:UpdateMoney message, and a coin pickup raises it by one only after the icon pulse. Update
 * redraws both labels every frame from showMoney and PlayerController.Points.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Soomla.Store;
using System;
using UnityEngine;

public class UIInGameController : MonoBehaviour
{
	public tk2dTextMesh moneyText;

	public tk2dSprite moneyIcon;

	public tk2dTextMesh scoreText;

	private ObscuredInt best;

	/// <summary>
	/// Static, because the tween callback that raises it is static too.
	/// </summary>
	private static int showMoney;

	private string regularText;

	private Vector3 moneyIconScale;

	private void Start()
	{
		UIInGameController.showMoney = SoomlaHelper.UpdateMoney(0, false);
		this.regularText = this.scoreText.text;
		// The icon's rest scale, which every pulse returns to, even one that starts mid-pulse.
		this.moneyIconScale = this.moneyIcon.scale;
		this.best = StoreInventory.GetItemBalance("bestScore_Id");
		Messenger.AddListener("Soomla:UpdateMoney", new Callback(this.UpdateMoney));
	}

	private void Update()
	{
		// The score is the label's original text with the current points added, so a label reading
		// "Score: " shows "Score: 42".
		this.moneyText.text = UIInGameController.showMoney.ToString();
		this.scoreText.text = this.regularText + PlayerController.Points;
	}

	public void Pause()
	{
		MainController.Pause();
		InGameMenuController.Show("UIPause");
	}

	private void Restart()
	{
		this.best = StoreInventory.GetItemBalance("bestScore_Id");
		UIInGameController.showMoney = SoomlaHelper.GetBalance("currency_shell");
	}

	public static void AddMoney()
	{
		UIInGameController controller = UnityEngine.Object.FindObjectOfType<UIInGameController>();
		tk2dSprite moneyIcon = controller.moneyIcon;
		Vector3 scale = controller.moneyIconScale;
		GoTweenChain goTweenChain = new GoTweenChain();
		// The icon grows by 0.2 on x and y over 0.25 seconds, then returns to its rest scale over
		// another 0.25 seconds, and only then does the count rise.
		goTweenChain.append(Go.to(moneyIcon, 0.25f, new GoTweenConfig().vector3Prop("scale", new Vector3(0.2f, 0.2f, 0f) + scale, false).setEaseType(GoEaseType.BackIn))).append(Go.to(moneyIcon, 0.25f, new GoTweenConfig().vector3Prop("scale", scale, false).setEaseType(GoEaseType.SineIn).onComplete(new Action<AbstractGoTween>(UIInGameController.UpdatePegleg))));
		goTweenChain.autoRemoveOnComplete = true;
		goTweenChain.restart(true);
	}

	private static void UpdatePegleg(AbstractGoTween t)
	{
		// A pulse never takes the display above the balance that UpdateMoney resynced to.
		UIInGameController.showMoney = Mathf.Min(UIInGameController.showMoney + 1, SoomlaHelper.GetBalance("currency_shell"));
	}

	/// <summary>
	/// Sets the display to the stored balance, dropping any pulses still pending.
	/// </summary>
	private void UpdateMoney()
	{
		UIInGameController.showMoney = SoomlaHelper.GetBalance("currency_shell");
	}
}
