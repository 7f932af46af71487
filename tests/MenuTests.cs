/*
 * Exercises the menu scene through the Harness by passing text commands to Do, then asserting on
 * the printed log, on which named objects are active, on text meshes and on currency balances.
 * Each test starts after the constructor's two frames. Several tests carry state from step to
 * step, such as the shop entry reached by swiping and stepping, or the one-time invite reward that
 * must still hold after the menu is reloaded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Harness
{
	public MenuTests() { Do("frames 2"); }

	/// <summary>
	/// GameObject.Find returns null unless an active object has the name, so this tells a shown
	/// window from a hidden one.
	/// </summary>
	static bool Active(string name) => GameObject.Find(name) != null;

	/// <summary>
	/// Split returns one piece more than there are markers, so three completions give 4; only
	/// differences between two calls are used, and there the extra piece cancels.
	/// </summary>
	int Handled() => Printed.Split("Soomla SocialActionComplete").Length;

	[Fact]
	public void StartUpKeepsItsObjectsClearsListenersAndLoadsTheGameThroughTheLoadingBar()
	{
		Assert.Equal("Menu", Engine.sceneName);
		Assert.Contains("flurry: session started", Printed);
		Assert.Contains("social: signed in", Printed);
		Assert.True(GooglePlayManager.IsAuthorized);
		// A listener with no arguments on purchase; the last assertion expects that broadcasting
		// the same event with a bool argument throws once the game scene is loaded.
		Messenger.AddListener("purchase", () => { });
		Do("click Play");
		var bar = Find<LoadingController>().indicator;
		Assert.True(Until(() => Engine.sceneName == "Game"));
		// The bar must reach at least 99 percent of 590, that is 584.1, by the time the game scene
		// is active.
		Assert.True(bar.dimensions.x >= 590 * 0.99f);
		foreach (var kept in new[] { "Soomla", "Messenger", "Sound", "Music", "Analytics", "GooglePlay" })
			Assert.True(Active(kept));
		Assert.Throws<System.Exception>(() => Messenger.Broadcast("purchase", true));
	}

	[Fact]
	public void WindowButtonsSwitchWithTheClickSoundAndActivateAndExecute()
	{
		Do("click OptionsButton");
		Assert.True(Active("Options"));
		Assert.False(Active("MainMenu"));
		Assert.Contains("sound: click", Printed);
		// Back returns to the main menu first, because ShellsButton is on it.
		Do("click Back", "click ShellsButton");
		Assert.True(Active("FreeMoney"));
		Assert.False(Active("MainMenu"));
		Assert.Contains("log: money updated", Printed);
	}

	[Fact]
	public void TheErrorDialogConfirmsOnlyWithAnActionToSend()
	{
		// An empty action leaves Confirm disabled, and the message is shown upper-cased.
		GUIErrorMessage.ShowMessage("no way", "oops", "");
		Do("click Confirm");
		Assert.Contains("Confirm is disabled", Printed);
		Assert.Equal("NO WAY", GameObject.Find("ErrorText").GetComponent<tk2dTextMesh>().text);
		Do("click ShellsButton", "frames 1");
		// Here the text is shown as given, not upper-cased, and the named action makes Confirm
		// credit 100 shells.
		GUIErrorMessage.ShowMessage("%gift", "", "SoomlaAdd100Money");
		Do("click Confirm");
		Assert.Equal(100, Balance("currency_shell"));
		Assert.Equal("%gift", GameObject.Find("ErrorText").GetComponent<tk2dTextMesh>().text);
	}

	[Fact]
	public void TheShopSwipesBuysThroughTheAppStoreAndPlaysAnOwnedCharacter()
	{
		Do("click ShopButton", "frames 2");
		// The shop lists 25 entries, and the second is named CAT.
		Assert.Equal(25, GameObject.Find("Content").transform.childCount);
		Assert.Equal("CAT", GameObject.Find("Content").transform.GetChild(1).Find("Sprite/Name").GetComponent<tk2dTextMesh>().text);
		// Swiping to entry 1, then stepping forward twice and back once, selects the puppy, as the
		// purchase message shows.
		Do("swipe Scroll 1");
		Find<ShopController>().NextChar();
		Find<ShopController>().NextChar();
		Find<ShopController>().PrevChar();
		Do("click Buy");
		// The app store answers cancelled unless answerPaid is set, so nothing is credited and Buy
		// stays enabled for another try.
		Assert.Contains("app store: purchase of puppy_product_id cancelled, nothing paid", Printed);
		Assert.Equal(0, Balance("puppyId"));
		Assert.True(Find<ShopController>().buttonBuy.GetComponent<tk2dUIItem>().enabled);
		// A paid answer credits one puppy, logs a 99 USD business event and enables Play.
		Soomla.Store.AppStore.answerPaid = true;
		Do("click Buy");
		Assert.Equal(1, Balance("puppyId"));
		Assert.Contains("gameanalytics: business USD 99 Character puppy_product_id Shop", Printed);
		Assert.True(Find<ShopController>().buttonPlay.GetComponent<tk2dUIItem>().enabled);
		Do("click PlayChar");
		Assert.True(Until(() => Engine.sceneName == "Game"));
		Do("frames 3");
		// The name of the spawned body shows which character the game scene used.
		Assert.StartsWith("PUPPY", Player.GetComponentInChildren<PlayerBody>().name);
	}

	[Fact]
	public void ALockedCharacterSaysSo()
	{
		// Entry 22 is locked, so Buy shows the message and never reaches the app store.
		Do("click ShopButton", "frames 2", "swipe Scroll 22", "click Buy");
		Assert.Equal("CHARACTER WIZARD LOCKED!", GameObject.Find("ErrorText").GetComponent<tk2dTextMesh>().text);
		Assert.DoesNotContain("app store", Printed);
	}

	[Fact]
	public void FreeShellsForAnAdAndOnceForFiveInvitedFriends()
	{
		// Watching an ad gives 20 shells.
		Do("click ShellsButton", "click ViewAds");
		Assert.Equal(20, Balance("currency_shell"));
		// The first invite only signs in to facebook.
		Do("click InviteFriend");
		Assert.Contains("profile: signed in to facebook", Printed);
		int seen = Handled();
		// Four invited friends earn nothing, and neither does a finished event with one friend
		// raised directly.
		Do("click InviteFriend", "invite a b c d");
		int handlers = Handled() - seen;
		Assert.Equal(20, Balance("currency_shell"));
		Soomla.Profile.ProfileEvents.OnInviteFinished(Soomla.Profile.Provider.FACEBOOK, "request", new System.Collections.Generic.List<string>(8) { "a" }, "");
		Assert.Equal(20, Balance("currency_shell"));
		// After the menu is reloaded, five friends earn 100 shells, and the completion count must
		// match the one before the reload, so the reload adds no duplicate handlers.
		Do("click Back", "load Menu", "frames 2", "click ShellsButton");
		seen = Handled();
		Do("click InviteFriend", "invite a b c d e");
		Assert.Equal(120, Balance("currency_shell"));
		Assert.Equal(handlers, Handled() - seen);
		Assert.Equal("120", GameObject.Find("FreeMoney/Money").GetComponent<tk2dTextMesh>().text);
		// The reward is paid once: six friends add nothing, and reopening the window hides the
		// invite button.
		Do("click InviteFriend", "invite a b c d e f");
		Assert.Equal(120, Balance("currency_shell"));
		Do("click Back", "click ShellsButton");
		Assert.False(Active("InviteFriend"));
	}

	[Fact]
	public void WithNoAdReadyTheConnectionErrorShowsInTheMenusLanguage()
	{
		// With no ad ready and the language text set to RU, ViewAds shows the Russian connection
		// error and credits nothing.
		UnityEngine.Advertisements.Advertisement.ready = false;
		GameObject.Find("GUI").GetComponent<tk2dTextMesh>().text = "RU";
		Do("click ShellsButton", "click ViewAds");
		Assert.Equal("ПРОВЕРЬТЕ ВАШЕ ИНТЕРНЕТ-СОЕДИНЕНИЕ", GameObject.Find("ErrorText").GetComponent<tk2dTextMesh>().text);
		Assert.Equal(0, Balance("currency_shell"));
	}

	[Fact]
	public void OptionsStepVolumesInFivesClampSaveAndApplyThem()
	{
		// Two steps down leave music at band 2, and one step up then one down leave effects at
		// band 3.
		Do("click OptionsButton", "click SubMusic", "click SubMusic", "click AddSFX", "click SubSFX", "frames 1");
		Assert.True(Active("MusicBand2"));
		Assert.False(Active("MusicBand3"));
		Assert.True(Active("SFXBand3"));
		Assert.False(Active("SFXBand4"));
		// Six more steps down stop music at 0.
		for (int i = 0; i < 6; i++) Do("click SubMusic");
		Assert.Equal(0, Find<OptionsController>().volM);
		Do("click Back");
		// After Back, the saved music value, the effects volume of 0.8 to three decimals and the
		// muted music source are checked.
		Assert.Equal(1, PlayerPrefs.GetFloat("VolumeMusic"));
		Assert.Equal(0.8f, Find<GAMESfxController>().volume, 3);
		Assert.Equal(0, GameObject.Find("Music").GetComponent<AudioSource>().volume);
		// One step up from zero, then reopening, shows only band 0 lit.
		Do("click OptionsButton", "click AddMusic", "click Back", "click OptionsButton", "frames 1");
		Assert.True(Active("MusicBand0"));
		Assert.False(Active("MusicBand1"));
	}

	[Fact]
	public void StarsLightUpToTheChosenOneAndOpenMailOrTheStorePage()
	{
		Do("click RateButton", "click Star2");
		var stars = Find<RateUsController>().sprites;
		// Choosing the third star lights stars 0 to 2 and darkens the rest.
		Assert.Equal(new[] { 1, 1, 1, 0, 0 }, stars.Select(s => s.spriteId));
		// A low rating opens a mail draft, and a high one opens the store page.
		Assert.Contains("open url: mailto:support%40example.com?subject=Game%20feedback", Printed);
		Do("click Star4");
		Assert.Contains("open url: " + Soomla.Store.WaterfallAssets.GOOGLE_PLAY_GAME_PATH, Printed);
		// With useMail off, a low rating opens no URL.
		Find<RateUsController>().useMail = false;
		int opened = Application.openedUrls.Count;
		Do("click Star0");
		Assert.Equal(opened, Application.openedUrls.Count);
	}
}
