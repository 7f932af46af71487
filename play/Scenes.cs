// The start's scenes (Splash, Menu, Game), built in code from the game's classes as the scene files would hold them.
using System;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using static Play.Build;

namespace Play
{
	public static class Scenes
	{
		/// <summary>
		/// Each builder is stored under the name LoadScene takes; Boot loads Splash this way.
		/// </summary>
		public static void Register()
		{
			Engine.RegisterScene("Splash", Splash);
			Engine.RegisterScene("Menu", Menu);
			Engine.RegisterScene("Game", Game);
		}

		/// <summary>The start-up objects, kept across loads; then the menu loads.</summary>
		static void Splash()
		{
			Obj("Soomla").AddComponent<GUISoomlaInitializator>().gameObject.AddComponent<Staticable>();
			Obj("Messenger").AddComponent<MessengerHelper>();
			var sound = Obj("Sound");
			sound.AddComponent<GAMESfxController>();
			sound.AddComponent<Staticable>();
			// Music is built inactive and switched on only after its clip and the other two
			// components are in place, so its controller's first callbacks already find music set.
			var music = Obj("Music", null, false);
			music.AddComponent<GAMEMusicController>().music = Clip("music");
			music.AddComponent<Staticable>();
			music.AddComponent<Restartable>();
			music.SetActive(true);
			Obj("Analytics").AddComponent<FlurryAnalytics>().gameObject.AddComponent<Staticable>();
			Obj("GooglePlay").AddComponent<GooglePlayManager>().gameObject.AddComponent<Staticable>();
			Obj("Splash").AddComponent<SplashscreenController>();
		}

		/// <summary>
		/// Transform.Find looks only below parent, by child name or relative path. If nothing
		/// matches, reading gameObject off the null result throws.
		/// </summary>
		static GameObject Find(GameObject parent, string name) => parent.transform.Find(name).gameObject;

		static Camera MainCamera(float y)
		{
			// The camera sits at z -10, so objects at z 0 lie in front of it. The MainCamera tag
			// is what Camera.main looks up, and both the menu background and Program's Look rely
			// on Camera.main.
			var go = Obj("MainCamera").At(0, y, -10);
			go.tag = "MainCamera";
			var cam = go.AddComponent<Camera>();
			cam.orthographicSize = 6.4f;
			return cam;
		}

		static GameObject UICamera()
		{
			var ui = Obj("UICamera");
			// The tag lets Program's Look find this camera through FindGameObjectWithTag. Menu and
			// Game each make one.
			ui.tag = "UICamera";
			ui.AddComponent<Camera>();
			return ui;
		}

		/// <summary>The 25 characters of the store's goods; the last three are locked.</summary>
		static CharacterStockController Stock()
		{
			// Each good becomes a Character by its index i. With 25 goods, indices 0 to 21 are
			// Open and 22 to 24 Locked, and good 7 gets symbol 7 % 6 = 1. Every character builds
			// its own body prefab and its own animated prefab through Engine.Prefab.
			var goods = new WaterfallAssets().GetGoods();
			var stock = Obj("CharacterStock").AddComponent<CharacterStockController>();
			stock.chars = goods.Select((g, i) => new Character
			{
				name = g.Name, id = g.ItemId, spriteInCollection = i, symbolType = (Character.SymbolType)(i % 6),
				lockType = i < goods.Length - 3 ? Character.LockType.Open : Character.LockType.Locked,
				body = Engine.Prefab(() => { var b = Obj(g.Name + "Body"); b.AddComponent<MeshRenderer>(); b.AddComponent<tk2dSprite>(); return b; }).AddComponent<PlayerBody>(),
				animatedPrefub = Engine.Prefab(() =>
				{
					var a = Obj(g.Name + "Animated");
					Sprite("Sprite", a.transform);
					a.AddComponent<tk2dSpriteAnimator>();
					a.AddComponent<CharAnimationController>();
					return a;
				})
			}).ToArray();
			return stock;
		}

		static void Menu()
		{
			// The camera and the character stock come first, then a root text object GUI holding
			// "EN". Every window hangs under the UI camera, and only MainMenu starts active.
			MainCamera(0);
			Stock();
			Text("GUI", null, "EN");
			var ui = UICamera();
			var u = ui.transform;
			var main = Obj("MainMenu", u);
			var loading = Obj("Loading", u, false);
			var shop = Obj("Shop", u, false);
			var free = Obj("FreeMoney", u, false);
			var options = Obj("Options", u, false);
			var rate = Obj("RateUs", u, false);
			var error = Obj("ErrorMessage", u, false);

			// Four main-menu buttons open Loading, Shop, Options and RateUs. Shop, FreeMoney,
			// Options and RateUs each get a Back button to MainMenu. Loading and ErrorMessage get
			// no Back button.
			foreach (var (button, window) in new[] { ("Play", loading), ("ShopButton", shop), ("OptionsButton", options), ("RateButton", rate) })
				Button(button, main.transform, null, "WindowSwitch").AddComponent<GUIButtonWindowSwitcher>().toActivate = window;
			foreach (var window in new[] { shop, free, options, rate })
				Button("Back", window.transform, null, "WindowSwitch").AddComponent<GUIButtonWindowSwitcher>().toActivate = main;
			// The buttons were made with a null target. This loop points each switcher's item at
			// its own object, so WindowSwitch reaches the GUIButtonWindowSwitcher there. Passing
			// true includes buttons inside windows that start inactive.
			foreach (var b in ui.GetComponentsInChildren<GUIButtonWindowSwitcher>(true))
				b.GetComponent<tk2dUIItem>().sendMessageTarget = b.gameObject;
			Find(main, "Play").AddComponent<GUIButtonPulse>();
			// The background stays inactive until cam is set, so its controller's first callbacks
			// see the camera.
			var background = Obj("Background", null, false);
			background.AddComponent<SpriteRenderer>();
			background.AddComponent<MenuBackgroundController>().cam = Camera.main;
			background.SetActive(true);
			var shells = Button("ShellsButton", main.transform, null, "ActivateAndExecute");
			var activate = shells.AddComponent<BUTTONActivateAndExecute>();
			activate.target = free; activate.message = "UpdateMoney"; activate.deactivate = main;
			// Like the switchers, ShellsButton is its own message target, so ActivateAndExecute
			// reaches the BUTTONActivateAndExecute on it.
			shells.GetComponent<tk2dUIItem>().sendMessageTarget = shells;

			var menu = ui.AddComponent<UIMainMenuManager>();
			// The menu manager lives on the UI camera object. It gets the camera's transform as
			// the container that holds every window.
			menu.clip = Clip("click"); menu.mainMenu = main; menu.menuContainer = u;

			var bar = Obj("Bar", loading.transform).AddComponent<tk2dSlicedSprite>();
			// The Loading window shows a 128 by 40 sliced bar as its indicator, plus a Ready child
			// that starts inactive.
			bar.dimensions = new Vector2(128, 40);
			var load = loading.AddComponent<LoadingController>();
			load.indicator = bar; load.ready = Obj("Ready", loading.transform, false);

			// GUIErrorMessage lives on the UI camera object, not on the ErrorMessage window, which
			// is why Close sends HideMessage to ui. Close has no color controller. Confirm keeps
			// one for commit and has an empty method name.
			var errorMessage = ui.AddComponent<GUIErrorMessage>();
			errorMessage.text = Text("ErrorText", error.transform, "");
			errorMessage.head = Text("ErrorHead", error.transform, "");
			errorMessage.message = error;
			var commit = Button("Confirm", error.transform, null, "");
			commit.AddComponent<GUISimpleBroadcastMessage>();
			errorMessage.commit = commit.State();
			Button("Close", error.transform, ui, "HideMessage", false);

			ShopWindow(shop, loading);
			FreeMoneyWindow(free);
			OptionsWindow(options);
			RateWindow(rate.transform);
		}

		static void ShopWindow(GameObject shop, GameObject loading)
		{
			// Buy and PlayChar send BuyChar and SelectChar to the shop object, where
			// ShopController sits. The window nests Scroll, Content and a single Card holding the
			// character sprite, its cost text under PlayerCost, and its name.
			var controller = shop.AddComponent<ShopController>();
			controller.loadingWindow = loading;
			controller.buttonBuy = Button("Buy", shop.transform, shop, "BuyChar").State();
			controller.buttonPlay = Button("PlayChar", shop.transform, shop, "SelectChar").State();
			var scroll = Obj("Scroll", shop.transform);
			var content = Obj("Content", scroll.transform);
			var area = scroll.AddComponent<tk2dUISnapScrollableArea>();
			area.contentContainer = content.transform;
			scroll.AddComponent<GUIScrollControll>();
			var card = Obj("Card", content.transform);
			card.AddComponent<tk2dUILayout>();
			var sprite = Sprite("Sprite", card.transform);
			sprite.gameObject.AddComponent<GUIInShopCharSizeController>();
			Text("CostText", Obj("PlayerCost", sprite.transform).transform, "");
			Text("Name", sprite.transform, "").gameObject.AddComponent<GUIShopCharAutoNamer>();
			// The Card exists before the sizer and generator are added to Content, so it is
			// already Content's child when they are attached. Program's swipe command drives the
			// snap area through the name Scroll.
			content.AddComponent<tk2dUILayoutContainerSizer>();
			content.AddComponent<GUIShopContentGenerator>();
		}

		static void FreeMoneyWindow(GameObject free)
		{
			Obj("Buttons", free.transform);
			var prefab = Engine.Prefab(() =>
			{
				var b = Obj("FreeMoneyButton");
				b.AddComponent<MeshRenderer>();
				b.AddComponent<tk2dUIItem>();
				Sprite("Icon", b.transform);
				Text("Description", b.transform, "");
				Text("Text", Obj("MoneyIcon", b.transform).transform, "");
				return b;
			});
			// Build.Set fills moneyText and prefabButton, and it also reaches non-public fields.
			// The balance text starts at "0". The prefab is a button with an icon, a description
			// and a text under MoneyIcon.
			free.AddComponent<FreeMoneyController>().Set("moneyText", Text("Money", free.transform, "0")).Set("prefabButton", prefab);
			free.AddComponent<GUISoomlaInitializator>();
		}

		static void OptionsWindow(GameObject options)
		{
			var controller = options.AddComponent<OptionsController>();
			// Each volume gets five band objects, indexed 0 to 4. The four buttons are named after
			// the method they send to the options object, so AddMusic sends AddMusic.
			controller.bandsMusic = Enumerable.Range(0, 5).Select(i => Sprite("MusicBand" + i, options.transform).gameObject).ToArray();
			controller.bandsSFX = Enumerable.Range(0, 5).Select(i => Sprite("SFXBand" + i, options.transform).gameObject).ToArray();
			foreach (var m in new[] { "AddMusic", "SubMusic", "AddSFX", "SubSFX" })
				Button(m, options.transform, options, m);
		}

		static RateUsController RateWindow(Transform rate)
		{
			var controller = rate.gameObject.AddComponent<RateUsController>();
			// Star i sends SelectStar i to the window, so Star3 sends SelectStar3, and its sprite
			// fills slot i of sprites. The stars have no color controller. Menu and Game both
			// build this window.
			controller.sprites = Enumerable.Range(0, 5).Select(i => Button("Star" + i, rate, rate.gameObject, "SelectStar" + i, false).GetComponent<tk2dSprite>()).ToArray();
			controller.starOn = 1;
			controller.email = "support@example.com";
			controller.subject = "Game feedback";
			controller.useMail = true;
			return controller;
		}

		static void Game()
		{
			var cam = MainCamera(0);
			// The score canvas starts inactive with an empty Score text. The screenshot controller
			// gets that canvas and a 512 by 512 white texture through Set. The separate
			// ScreenshotCamera has both its Camera and its GAMEScreenshotCamera disabled from the
			// start.
			var shot = Obj("ScoreCanvas", null, false);
			Text("Score", shot.transform, "");
			cam.gameObject.AddComponent<ScreenshotController>().Set("canvas", shot).Set("bsod", Blank(512, 512));
			cam.gameObject.AddComponent<CameraController>();
			cam.gameObject.AddComponent<Updatable>();
			cam.gameObject.AddComponent<Restartable>();
			var shotCamera = Obj("ScreenshotCamera");
			shotCamera.AddComponent<Camera>().enabled = false;
			shotCamera.AddComponent<GAMEScreenshotCamera>().enabled = false;

			var earthPrefab = Engine.Prefab(() =>
			{
				var e = Obj("Earth");
				e.AddComponent<SpriteRenderer>().sprite = BlankSprite(8, 8);
				e.AddComponent<D2D_Destructible>();
				return e;
			});
			Obj("EarthPrefab").AddComponent<EarthPrefab>().prefab = earthPrefab;
			var earth = Obj("EarthRoot");
			earth.AddComponent<EarthRoot>();
			// Each earth piece is an 8 by 8 unit sprite, and sixty copies stack downward at y = -4
			// - 8i. Piece 0, centered at -4, covers 0 to -8; piece 59, at -476, reaches -480, with
			// no gaps between pieces. SetParent keeps their world positions.
			for (int i = 0; i < 60; i++)
				((GameObject)UnityEngine.Object.Instantiate(earthPrefab, new Vector3(0, -4 - 8 * i, 0), Quaternion.identity)).transform.SetParent(earth.transform);
			var hole = earth.AddComponent<EarthHole>();
			hole.hole = Blank(16, 16); hole.size = new Vector2(3, 3); hole.indent = 0.36f;
			earth.AddComponent<Restartable>();

			// Limit and Walls are children of the camera at local z 10, so they move with it.
			Obj("Limit", cam.transform).At(0, 0, 10).AddComponent<LimitBlock>();
			Obj("Walls", cam.transform).At(0, 0, 10).AddComponent<WallController>();
			// Claw is looked up right after WallController is added, so Walls must already have a
			// Claw child by then; otherwise the .gameObject access throws.
			cam.transform.Find("Walls/Claw").gameObject.AddComponent<GAMESfxPlayer>().clip = Clip("claw");

			var dig = Obj("Digging");
			var touch = dig.AddComponent<TouchDigging>();
			touch.stamp = Blank(16, 16); touch.size = new Vector2(1.2f, 1.2f);
			dig.AddComponent<Updatable>();
			dig.AddComponent<Restartable>();

			// Game builds its own character stock. The player starts with the first character's
			// body, and the wheel window later finds this same stock.
			var stock = Stock();
			var bubble = Obj("Bubble");
			bubble.AddComponent<Bubble>();
			bubble.AddComponent<SpriteRenderer>();
			Obj("Shine", bubble.transform);
			// The player stays inactive while its parts are added and is switched on only when all
			// are set. Its 1.2 by 1.2 trigger box sits beside a solid circle collider. Icon,
			// symbol and skeleton are separate root objects, not children of the player.
			var player = Obj("Player", null, false);
			player.tag = "Player";
			player.AddComponent<Rigidbody2D>();
			player.AddComponent<CircleCollider2D>();
			player.AddComponent<BoxCollider2D>().isTrigger = true;
			player.GetComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
			player.AddComponent<GAMESfxMultiPlayer>().clips = new[] { Clip("impact1"), Clip("impact2") };
			var pc = player.AddComponent<PlayerController>();
			pc.startPosition = new Vector3(0, 1, 0);
			pc.body = stock.chars[0].body;
			pc.icon = Sprite("PlayerIcon", null).gameObject.AddComponent<PlayerIcon>();
			pc.symbol = Sprite("PlayerSymbol", null).gameObject.AddComponent<PlayerSymbol>();
			pc.skeleton = Obj("PlayerSkeleton").AddComponent<PlayerSkeleton>();
			player.AddComponent<GAMEModelChoser>();
			var inWater = player.AddComponent<GAMEInWaterController>();
			inWater.maxLifeWithoutWater = 20; inWater.forceToPoint = 360;
			player.AddComponent<GAMEWaterFinder>();
			player.AddComponent<Restartable>();
			player.SetActive(true);

			Obstacles();

			var water = Obj("Water");
			var wc = water.AddComponent<WaterController>();
			wc.begin = new Vector3(0.6f, 3.2f, 0); wc.maxWater = 10; wc.waterCenterY = -1;
			// Every drop from this prefab carries the Water tag, a Rigidbody2D and a circle
			// collider of radius 0.2.
			wc.prefab = Engine.Prefab(() =>
			{
				var d = Obj("Drop");
				d.tag = "Water";
				d.AddComponent<Rigidbody2D>();
				d.AddComponent<CircleCollider2D>().radius = 0.2f;
				d.AddComponent<SpriteRenderer>();
				return d;
			});
			water.AddComponent<Updatable>();
			water.AddComponent<Restartable>();

			var best = Obj("BestScore");
			Text("Text", best.transform, "");
			Obj("Line", best.transform).AddComponent<tk2dTiledSprite>();
			best.AddComponent<BestScore>();
			best.AddComponent<GAMESfxPlayer>().clip = Clip("highscore");
			best.AddComponent<Restartable>();
			var tutorial = Obj("Tutorial");
			// The tutorial's hint text starts hidden.
			Text("Hint", tutorial.transform, "TAP AND DRAG TO DIG").gameObject.SetActive(false);
			tutorial.AddComponent<AnimationTutorial>();

			// Main is the last game object made; the UI follows.
			var main = Obj("Main");
			main.AddComponent<MainController>();
			main.AddComponent<Restartable>();
			Windows();
		}

		/// <summary>
		/// Each prefab gets a MeshRenderer, a tk2dSprite and the obstacle component T. setup then
		/// receives both the object and the typed T, so each kind can fill its own fields.
		/// </summary>
		static GameObject ObstaclePrefab<T>(string name, Action<GameObject, T> setup) where T : DynamicObstacle => Engine.Prefab(() =>
		{
			var o = Obj(name);
			o.AddComponent<MeshRenderer>();
			o.AddComponent<tk2dSprite>();
			var obstacle = o.AddComponent<T>();
			setup(o, obstacle);
			return o;
		});

		static void Obstacles()
		{
			// deadly adds a trigger circle and a sound clip. Ghost and worm use it, while coin
			// repeats the same two steps inline with its own clip.
			Func<GameObject, string, GameObject> deadly = (o, sound) =>
			{
				o.AddComponent<CircleCollider2D>().isTrigger = true;
				o.AddComponent<GAMESfxPlayer>().clip = Clip(sound);
				return o;
			};
			var rock = ObstaclePrefab<RockObstacle>("Rock", (o, r) => { o.AddComponent<PolygonCollider2D>(); r.range = new Vector2(1, 2); });
			var ghost = ObstaclePrefab<GhostObstacle>("Ghost", (o, g) =>
			{
				deadly(o, "ghost");
				o.AddComponent<GAMEScreenCapturerFromKiller>();
				g.range = new Vector2(1, 3);
				g.faces = new[] { 0, 1, 2 }; g.hairs = new[] { 0, 1 };
				g.face = Sprite("Face", o.transform); g.hair = Sprite("Hair", o.transform);
			});
			var mole = ObstaclePrefab<MoleObstacle>("Mole", (o, m) =>
			{
				m.range = new Vector2(2, 4);
				Obj("Dust", o.transform).AddComponent<ParticleSystem>();
				Sprite("Mole", o.transform).gameObject.AddComponent<Mole>();
				Obj("MoleWall", o.transform).AddComponent<tk2dTiledSprite>().gameObject.AddComponent<MoleWall>();
			});
			var worm = ObstaclePrefab<WormObstacle>("Worm", (o, w) => { Sprite("Face", o.transform); deadly(o, "worm"); o.AddComponent<GAMEScreenCapturerFromKiller>(); w.range = new Vector2(1, 3); w.faces = new[] { 0, 1, 2 }; });
			var holeObstacle = ObstaclePrefab<HoleObstacle>("Hole", (o, h) => { h.holes = new[] { Blank(16, 16) }; h.range = new Vector2(1, 3); });
			var coin = ObstaclePrefab<MoneyObstacle>("Coin", (o, m) =>
			{
				o.AddComponent<CircleCollider2D>().isTrigger = true;
				o.AddComponent<GAMESfxPlayer>().clip = Clip("coin");
			});
			var generator = Obj("Obstacles");
			generator.AddComponent<RockObstacleFilter>();
			// Each entry is (prefab, chance, delay, count). The chances add up to 100 (40 + 30 +
			// 10 + 10 + 5 + 5), so rock holds 40 of them.
			var entries = new[] { (rock, 40f, 0f, 5), (coin, 30f, 0f, 5), (ghost, 10f, 10f, 2), (worm, 10f, 15f, 2), (mole, 5f, 20f, 1), (holeObstacle, 5f, 5f, 2) };
			// ObstacleGenerator is added while its object is inactive, and the object is switched
			// on only after chances is filled. Each entry's DynamicObstacle is the T that
			// ObstaclePrefab added, and each pool starts empty.
			generator.SetActive(false);
			var g2 = generator.AddComponent<ObstacleGenerator>();
			g2.delay = 1;
			g2.chances = entries.Select(e => new ObstacleGenerator.ObstacleGeneratorPrefab
			{
				obstacle = e.Item1.GetComponent<DynamicObstacle>(), chance = e.Item2, delay = e.Item3, count = e.Item4, pool = new DynamicObstacle[0]
			}).ToArray();
			generator.AddComponent<Updatable>();
			generator.AddComponent<Restartable>();
			generator.SetActive(true);
		}

		static void Windows()
		{
			// The UI object holds InGameMenuController, which is the holder that Program's Look
			// lists windows through. Of the six windows, only UIInGame starts active.
			var uiCam = UICamera();
			var ui = Obj("UI", uiCam.transform);
			ui.AddComponent<InGameMenuController>();
			var u = ui.transform;
			var inGame = Obj("UIInGame", u);
			var pause = Obj("UIPause", u, false);
			var over = Obj("UIGameOver", u, false);
			var prize = Obj("UIPrize", u, false);
			var wheel = Obj("UIWheel", u, false);
			var note = Obj("UINotification", u, false);

			var hud = inGame.AddComponent<UIInGameController>();
			// The HUD's money text starts at "0". Pause sends Pause to UIInGame.
			hud.moneyText = Text("Money", inGame.transform, "0");
			hud.moneyIcon = Sprite("MoneyIcon", inGame.transform);
			hud.scoreText = Text("Score", inGame.transform, "SCORE: ");
			Button("Pause", inGame.transform, inGame, "Pause");
			inGame.AddComponent<Restartable>();

			pause.AddComponent<UIPauseController>();
			// Each button sends the method of its own name to the pause window.
			foreach (var m in new[] { "Resume", "Restart", "Exit" }) Button(m, pause.transform, pause, m);

			var overController = over.AddComponent<UIGameOverController>();
			// textScore and textBestScore go through Set. The game-over buttons send
			// RestartOrDaily, TryToExit, Share and Leaders to the window. Daily keeps its color
			// controller for GUIGameOverDailyButton.
			overController.Set("textScore", Text("Score", over.transform, "")).Set("textBestScore", Text("Best", over.transform, ""));
			overController.prize = PrizeWindow(prize);
			foreach (var (name, method) in new[] { ("Restart", "RestartOrDaily"), ("Exit", "TryToExit"), ("Share", "Share"), ("Leaders", "Leaders") })
				Button(name, over.transform, over, method);
			over.AddComponent<GUIGameOverDailyButton>().buttonDaily = Button("Daily", over.transform, over, "ToDaily").State();

			// This RateUs sits directly under the UI camera, beside UI, and starts inactive. It is
			// closed by CloseME sent to itself. GUIRateUsLoader gets the window through Set.
			var rateWindow = Obj("RateUs", uiCam.transform, false);
			RateWindow(rateWindow.transform);
			Button("CloseRate", rateWindow.transform, rateWindow, "CloseME", false);
			Obj("RateUsLoader").AddComponent<GUIRateUsLoader>().Set("window", rateWindow);

			// The notification is built before the wheel because the wheel needs it. The
			// notification in turn gets the prize window made above.
			var notification = NotificationWindow(note, prize);
			WheelWindow(wheel, over, notification);
			var daily = Obj("Daily").AddComponent<DailyRewardController>();
			daily.wheelOfFortune = wheel; daily.rewriteLastTime = -1;
			daily.gameObject.AddComponent<Restartable>();
		}

		static PrizeController PrizeWindow(GameObject prize)
		{
			var p = prize.transform;
			var controller = prize.AddComponent<PrizeController>();
			prize.AddComponent<GAMESfxPlayer>().clip = Clip("chest");
			var canvas = Obj("PrizeCanvas", p, false);
			controller.Set("screenshotCanvas", canvas);
			controller._lines = Enumerable.Range(0, 3).Select(i => Obj("Line" + i, p).AddComponent<MachineLine>()).ToArray();
			// Six stateful buttons send their methods to the prize window. Exit sends Restart,
			// Turn sends CheckMoney, and NoMoney serves as errorMsg and sends HideErrorMessage.
			// FreeShells has an empty method name.
			controller.buttonExit = Button("Exit", p, prize, "Restart").State();
			controller.buttonTurn = Button("Turn", p, prize, "CheckMoney").State();
			controller.buttonPlay = Button("PlayPrize", p, prize, "PlayThisChar").State();
			controller.buttonShare = Button("SharePrize", p, prize, "ShareNewPers").State();
			controller.errorMsg = Button("NoMoney", p, prize, "HideErrorMessage").State();
			controller.buttonFreeMoney = Button("FreeShells", p, prize, "").State();
			// The red ball sends the same CheckMoney as Turn but has no color controller. It adds
			// a 3D BoxCollider, a lever sound, and arm and glow sprites, and its controller points
			// back to the prize controller.
			var ball = Button("RedBall", p, prize, "CheckMoney", false);
			ball.AddComponent<BoxCollider>();
			ball.AddComponent<GAMESfxPlayer>().clip = Clip("lever");
			var red = ball.AddComponent<MachineRedBallController>();
			red.prizeController = controller;
			red.arm = Sprite("Arm", ball.transform);
			red.glow = Sprite("Glow", ball.transform);
			red.clip = Clip("reels");
			controller.buttonRedBall = red;
			controller.moneyText = Text("Money", p, "");
			// Box starts inactive and carries the animator, and the mask sits on the prize window
			// itself. The Prize object also starts inactive, with Icon, PrizeIcon and two beams
			// below it.
			var box = Sprite("Box", p, false);
			controller.boxTransform = box.transform;
			controller.boxNorm = Sprite("BoxNorm", p);
			controller.boxAnim = box.gameObject.AddComponent<tk2dSpriteAnimator>();
			controller.prizeBoxMask = prize.AddComponent<tk2dUIMask>();
			controller.prizeTransform = Obj("Prize", p, false).transform;
			controller.icon = Obj("Icon", controller.prizeTransform).transform;
			controller.prizeIco = Sprite("PrizeIcon", controller.prizeTransform);
			controller.beam1 = Sprite("Beam1", controller.prizeTransform).gameObject;
			// The two beams use different spinners: beam1 spins at 30 and beam2 at -1, opposite in
			// sign.
			controller.beam1.AddComponent<PrizeBeamSpinController>().spinSpeed = 30;
			controller.beam2 = Sprite("Beam2", controller.prizeTransform).gameObject;
			controller.beam2.AddComponent<GUIBeamSpinner>().speed = -1;
			controller.errorClip = Clip("error");
			return controller;
		}

		static UINotification NotificationWindow(GameObject note, GameObject prize)
		{
			var n = note.AddComponent<UINotification>();
			// windowPrize and timer are set through Set. Ok and Cancel send their own names to the
			// notification window.
			n.Set("windowPrize", prize).Set("timer", Text("Timer", note.transform, ""));
			Button("Ok", note.transform, note, "Ok");
			Button("Cancel", note.transform, note, "Cancel");
			return n;
		}

		static void WheelWindow(GameObject wheel, GameObject over, UINotification notification)
		{
			var w = wheel.transform;
			var spinner = Obj("Wheel", w);
			var controller = wheel.AddComponent<GUIWheelOfFortune>();
			// Spin, Back and PlayAgain send MathSpin, ExitToMainMenu and RestartGame to the wheel
			// window. The jackpot and money prefabs reach their fields through Set.
			controller.btnSpin = Button("Spin", w, wheel, "MathSpin").State();
			controller.btnBack = Button("Back", w, wheel, "ExitToMainMenu").State();
			controller.btnPlay = Button("PlayAgain", w, wheel, "RestartGame").State();
			controller.Set("prefabJackpot", Engine.Prefab(() => { var j = Obj("Jackpot"); j.AddComponent<MeshRenderer>(); return j; }));
			controller.Set("prefabMoney", Engine.Prefab(() => { var m = Obj("Money"); Text("Text", m.transform, ""); return m; }));
			controller.tWheel = spinner.transform;
			controller.SpinRange = new Vector2(55, 70);
			controller.stopSpeed = 2000;
			// The wheel has six slots, in order: 50, 75, 100, Jackpot, 50, 75. Money50 and Money75
			// each appear twice.
			controller.prizes = new[] { GUIWheelOfFortune.PrizeType.Money50, GUIWheelOfFortune.PrizeType.Money75, GUIWheelOfFortune.PrizeType.Money100,
				GUIWheelOfFortune.PrizeType.Jackpot, GUIWheelOfFortune.PrizeType.Money50, GUIWheelOfFortune.PrizeType.Money75 };
			controller.windowGameOver = over;
			controller.windowNotification = notification;
			controller.Sound = Clip("wheel");
			wheel.AddComponent<GAMESfxPlayer>().clip = Clip("prize");
			var shower = wheel.AddComponent<GAMEWheelOfFortunePrizeShower>();
			shower.speed = 2;
			// This finds the stock that Game builds before calling Windows. If Windows ran first,
			// CSC would be null.
			shower.CSC = UnityEngine.Object.FindObjectOfType<CharacterStockController>();
			// The Shell sprite and the PrizeText sit under the wheel window.
			var shell = Obj("Shell", w);
			shell.AddComponent<SpriteRenderer>();
			shower.shell = shell.transform;
			shower.text = Text("PrizeText", w, "");
		}
	}
}
