/*
 * Builds every scene the engine can load out of plain GameObjects, because there are no scene
 * files: RegisterAll ties each scene name to a builder, and the engine runs that builder when the
 * name is loaded. The builders share a few small helpers (Make, Add, Button, Text, Box, Blank)
 * that create an object, optionally parent and tag it, and attach components. The game scripts
 * then find what they need by name, tag or component, and so do Host.Tap, Host.Get and Graphs. The
 * names, tags and parent-child links set here are therefore the contract those lookups rely on.
 * Root objects matter too, since Host.Count only looks at objects at the top of the hierarchy.
 */
using System.Collections.Generic;
using UnityEngine;
using TouchScript.Gestures;

/// <summary>
/// The scenes the engine would load, built in code: each builder makes the objects with the
/// components and fields that the game's scripts look up.
/// </summary>
public static class Scenes
{
	public static void RegisterAll()
	{
		// Every scene name loaded anywhere must appear here. Host.Launch loads Loader and
		// MainMenu, and the scene buttons below target GameScene, Settings_Uga, leaderboard,
		// End_Game_Uga and MainMenu. The names are matched as written, with their spelling and
		// letter case.
		EngineHost.RegisterScene("Loader", Loader);
		EngineHost.RegisterScene("MainMenu", MainMenu);
		EngineHost.RegisterScene("GameScene", GameScene);
		EngineHost.RegisterScene("NewHighscore", NewHighscore);
		EngineHost.RegisterScene("End_Game_Uga", EndGame);
		EngineHost.RegisterScene("Store", Store);
		EngineHost.RegisterScene("Settings_Uga", Settings);
		EngineHost.RegisterScene("GiftScene", Gift);
		EngineHost.RegisterScene("leaderboard", Leaderboard);
		EngineHost.RegisterScene("Qestionaire", Questionnaire);
	}

	/// <summary>
	/// The object is parented before it is tagged, and it is left where its constructor puts it.
	/// The positioned overload below moves it afterwards.
	/// </summary>
	public static GameObject Make(string name, GameObject parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		// Objects with no parent become roots. Only roots are counted by Host.Count and searched
		// first by Host.Find.
		if (parent != null) go.transform.parent = parent.transform;
		if (tag != null) go.tag = tag;
		return go;
	}

	public static GameObject Make(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = Make(name, parent);
		// The position is set after parenting, so it is local to the parent. A star built at x 5
		// under a block sits 5 units right of that block's origin.
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>A button: a tap gesture, a collider and a logo with a renderer.</summary>
	public static GameObject Button(string name, GameObject parent = null)
	{
		GameObject button = Make(name, parent);
		button.AddComponent<TapGesture>();
		// The 1x1x1 solid collider gives the tap gesture something to hit. Logo adds a child
		// holding a MeshRenderer, and SceneButton, MessageButton and the store buttons find that
		// child with GetComponentInChildren<MeshRenderer>.
		Box(button, 1, 1, 1, false);
		Logo(button);
		return button;
	}

	public static T Add<T>(string name, GameObject parent = null, string tag = null) where T : Component, new()
	{
		// Each call makes its own GameObject, so two Add calls never put their components on the
		// same object.
		return Make(name, parent, tag).AddComponent<T>();
	}

	public static TextMesh Text(string name, GameObject parent)
	{
		GameObject go = Make(name, parent);
		// The renderer goes on the same object as the TextMesh, so the text has something to draw
		// it.
		go.AddComponent<MeshRenderer>();
		return go.AddComponent<TextMesh>();
	}

	public static Collider Box(GameObject go, float x, float y, float z, bool trigger)
	{
		// One helper serves both solid colliders (obstacles, floor, player, camera) and triggers
		// (stars, pickups, camera zones). The trigger flag is the only difference between them.
		Collider c = go.AddComponent<Collider>();
		c.size = new Vector3(x, y, z);
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>A button's visuals: a logo with a renderer and two textures.</summary>
	public static GameObject Logo(GameObject button)
	{
		GameObject logo = Make("logo", button);
		logo.AddComponent<MeshRenderer>();
		return logo;
	}

	public static Texture2D Blank()
	{
		// Every call returns a new 4x4 texture, so the up and down images of a button are always
		// separate objects.
		return new Texture2D(4, 4);
	}

	// ------------------------------------------------------------------ Loader

	/// <summary>The first scene of a launch: the controllers that keep themselves across scenes.</summary>
	public static void Loader()
	{
		// All four controllers are made without a parent. That keeps them roots, which is where
		// Program's final Host.Count of ApplicationController, FacebookController and AskForReview
		// looks for them.
		PlatformManager platform = Add<PlatformManager>("PlatformManager");
		platform.selectedCategory = Category.GamesAndroid;
		platform.bundleApplication = "com.studio.runner";

		ApplicationController app = Add<ApplicationController>("ApplicationController");
		app.minTimeToOpenEgg = 1;
		app.maxTimeToOpenEgg = 3;

		FacebookController fb = Add<FacebookController>("FacebookController");
		fb.faceNotFound = Blank();

		AskForReview review = Add<AskForReview>("AskForReview");
		review.minutesBeforePrompt = 30;
		// The interval is given in minutes: 24 * 60 = 1440.
		review.minutesBetweenPrompt = 24 * 60;
		review.startLocked = true;
		review.storeID_Android = "com.studio.runner";
		review.storeID_IOS = "123456789";
	}

	// ------------------------------------------------------------------ MainMenu

	public static void MainMenu()
	{
		Add<PlayerPrefsBehaviour>("PlayerPrefs");

		// The three SceneButton targets must match names registered in RegisterAll. Only the play
		// button gets a press sound.
		SceneButton("PlayButton", null, "GameScene").soundPress = new AudioClip();
		SceneButton("SettingsButton", null, "Settings_Uga");
		SceneButton("LeaderboardButton", null, "leaderboard");

		// Program taps StoreButton by this exact name, so renaming it breaks the session.
		GoToStoreButton store = Button("StoreButton").AddComponent<GoToStoreButton>();
		store.charName = "CaveMan";
		RequestStoreAb getStars = Button("GetStarsButton").AddComponent<RequestStoreAb>();
		getStars.loadScene = "Store";
		Add<GoBackOnEscape>("Escape").quitApp = true;
		Button("FacebookButton").AddComponent<ButtonConnectFacebookMainMenuBehaviour>();

		Characters();
		Missions();
		// Nests are placed at x = 0, 3, 6 and 9 with ids 0 to 3.
		for (int i = 0; i < 4; i++) Nest(i);
		Services();
	}

	/// <summary>The main menu's services: analytics, ads, the offer wall, the questionnaire's pop-up.</summary>
	private static void Services()
	{
		FlurryManagerZalvedor flurry = Add<FlurryManagerZalvedor>("Flurry");
		flurry.apiKeyAndroid = "YOUR_FLURRY_ANDROID_KEY";
		flurry.apiKeyIphone = "YOUR_FLURRY_IPHONE_KEY";

		ChartBoostStarter chartBoost = Add<ChartBoostStarter>("ChartBoost");
		ChartBoostStarter.ConfigChartBoost ads = new ChartBoostStarter.ConfigChartBoost();
		ads.categoryToUseForBuild = Category.GamesAndroid;
		chartBoost.configs = new ChartBoostStarter.ConfigChartBoost[] { ads };
		Add<CheckChartBoostBehaviour>("CheckChartBoost");

		AarkiStarter aarki = Add<AarkiStarter>("AarkiStarter");
		AarkiStarter.ConfigAarki offers = new AarkiStarter.ConfigAarki();
		offers.categoryToUseForBuild = Category.GamesAndroid;
		aarki.configs = new AarkiStarter.ConfigAarki[] { offers };

		FormPopController pop = Add<FormPopController>("FormPopController");
		GameObject window = Make("WindowFormPopUp");
		// The window's popUp field points back at the window object itself.
		window.AddComponent<FormPopBehaviour>().popUp = window;
		MessageButton("FormLater", window, "MSGCloseWindow");
		MessageButton("FormGo", window, "MSGGotoFormScene");
		// The live window and the live controller object are each handed to EngineHost.Prefab. The
		// controller's prefab is then given to FormPopCheck, which makes this a chain:
		// FormPopCheck gets the controller prefab, and the controller holds the window prefab.
		pop.windowFormPopUpPrefab = EngineHost.Prefab(window);
		Add<FormPopCheck>("FormPopCheck").formPopControllerPrefab = EngineHost.Prefab(pop.gameObject);
	}

	/// <summary>A button that loads a scene, once the privacy policy is agreed.</summary>
	public static ButtonPlayMainManuBehaviour SceneButton(string name, GameObject parent, string scene)
	{
		ButtonPlayMainManuBehaviour button = Button(name, parent).AddComponent<ButtonPlayMainManuBehaviour>();
		// The logo is the child that Button created, found by its MeshRenderer.
		button.logo = button.transform.GetComponentInChildren<MeshRenderer>().gameObject;
		button.buttonUp = Blank();
		button.buttonDown = Blank();
		button.loadSceneName = scene;
		return button;
	}

	public static ButtonSendMessage MessageButton(string name, GameObject parent, string message)
	{
		ButtonSendMessage button = Button(name, parent).AddComponent<ButtonSendMessage>();
		button.buttonMesh = button.transform.GetComponentInChildren<MeshRenderer>();
		button.buttonUp = Blank();
		button.buttonDown = Blank();
		button.messageToSend = message;
		return button;
	}

	/// <summary>The main menu's characters: pick-and-play buttons, the carousel and the row.</summary>
	private static void Characters()
	{
		CharSelectFrame frame = Add<CharSelectFrame>("CharSelectFrame");
		frame.speed = 5;
		// The material is new and empty. Only the field has to be filled.
		frame.plants = new Material();
		GameObject popUp = Make("CharPopUp");
		GameObject window = Make("Window", popUp);
		GameObject close = Make("CloseButton", window);
		close.AddComponent<TapGesture>();
		close.AddComponent<ClosePopUpButton>().popUp = window;
		// The pop-up is hidden once its window and close button exist. The select buttons below
		// only hold a reference to it.
		popUp.SetActive(false);
		string[] tags = { "CaveMan", "CaveGirl" };
		for (int i = 0; i < 2; i++)
		{
			SelectCharButton select = Button("Select" + tags[i]).AddComponent<SelectCharButton>();
			select.player = tags[i];
			select.charNumber = i;
			select.loadSceneName = "GameScene";
			select.charSelect = frame;
			select.speed = 5;
			// The models go under the frame at x = 0 and 2.8, one per tag, so CaveMan sits at the
			// frame's origin.
			select.charGameObject = Make(tags[i] + "Model", frame.gameObject, i * 2.8f, 0, 0);
			Make("Mesh", select.charGameObject).AddComponent<SkinnedMeshRenderer>();
			select.charGameObject.AddComponent<Animator>();
			select.popUpChar = popUp;
			select.lockChar = Make("Lock", select.gameObject);
			// Only the first character, CaveMan, has its lock hidden. CaveGirl's lock stays
			// active.
			if (i == 0) select.lockChar.SetActive(false);
		}

		GameCharactersSelect carousel = Add<GameCharactersSelect>("Carousel");
		carousel.plants = Make("Plants", carousel.gameObject);
		carousel.plants.AddComponent<MeshRenderer>();
		carousel.starsCount = Text("StarsCount", carousel.gameObject);
		carousel.specialCount = Text("TotemsCount", carousel.gameObject);
		carousel.record = Text("RecordCount", carousel.gameObject);
		carousel.chars = new GameCharAtMenu[3];
		for (int i = 0; i < 3; i++)
		{
			GameCharAtMenu c = Add<GameCharAtMenu>("MenuChar" + i, carousel.gameObject);
			// The carousel entries trace as i = 0: CaveMan, price 0, unlocked; i = 1: char1, price
			// 1000, locked; i = 2: char2, price 2000, locked.
			c.name = i == 0 ? "CaveMan" : "char" + i;
			c.price = 1000 * i;
			c.locked = i > 0;
			c.priceMesh = Text("Price", c.gameObject);
			c.lockedObj = Make("Locked", c.gameObject);
			c.unlockedObj = Make("Unlocked", c.gameObject);
			c.defocus = Make("Defocus", c.gameObject);
			carousel.chars[i] = c;
		}
		for (int i = 0; i < 2; i++)
		{
			ChangeCharButtonMenu arrow = Button(i == 0 ? "CarouselLeft" : "CarouselRight").AddComponent<ChangeCharButtonMenu>();
			arrow.characters = carousel;
			// The arrow made first (i == 0) is the left arrow, named CarouselLeft.
			arrow.left = i == 0;
			arrow.logo = arrow.transform.GetComponentInChildren<MeshRenderer>().gameObject;
		}

		GameObject row = Make("CharRow");
		ChangeCharButton next = Button("RowNext").AddComponent<ChangeCharButton>();
		ChangeCharButton back = Button("RowBack").AddComponent<ChangeCharButton>();
		foreach (ChangeCharButton b in new ChangeCharButton[] { next, back })
		{
			b.players = row;
			// Both row buttons move through the same three characters under CharRow.
			b.numberOfChars = 3;
			b.logo = b.transform.GetComponentInChildren<MeshRenderer>().gameObject;
		}
		// Only the next button gets dir = true. Each button keeps the other in bot, so the two are
		// linked in both directions.
		next.dir = true;
		next.bot = back;
		back.bot = next;

		GameObject portrait = Make("CharPortrait");
		portrait.AddComponent<MeshRenderer>();
		// One texture per menu character, three in all, the same count as carousel.chars and
		// numberOfChars.
		portrait.AddComponent<CharGuiTexture>().charTexure = new Texture[] { Blank(), Blank(), Blank() };
	}

	private static void Missions()
	{
		MenuMissionPopUp missions = Add<MenuMissionPopUp>("Missions");
		missions.window = Make("MissionsWindow", missions.gameObject);
		missions.checkFacebook = Make("CheckFacebook", missions.window);
		missions.checkForm = Make("CheckForm", missions.window);
		missions.checkCoins = Make("CheckCoins", missions.window);
		// This button sends MSGSwapShowMission and has isRequireReceiver set, unlike the other
		// message buttons.
		MessageButton("MissionsButton", missions.gameObject, "MSGSwapShowMission").isRequireReceiver = true;
	}

	private static void Nest(int id)
	{
		GameObject go = Make("Nest" + id, null, id * 3, 0, 0);
		go.AddComponent<TapGesture>();
		NestBehaviour nest = go.AddComponent<NestBehaviour>();
		nest.idNest = id;
		nest.lockedObj = Make("Locked", go);
		nest.emptyObj = Make("Empty", go);
		nest.eggObj = Make("Egg", go);
		nest.readyObj = Make("Ready", go);
		// The time text is a child of the egg object, so it is shown or hidden along with the egg.
		nest.timeText = Text("Time", nest.eggObj);
	}

	// ------------------------------------------------------------------ Settings_Uga

	public static void Settings()
	{
		// One toggle is made per preference, three in all, each named Toggle_ followed by the enum
		// name, such as Toggle_music.
		SetPlayerPrefsButton.Prefs[] prefs = { SetPlayerPrefsButton.Prefs.music, SetPlayerPrefsButton.Prefs.audio, SetPlayerPrefsButton.Prefs.qualidade };
		List<GameObject> toggles = new List<GameObject>();
		foreach (SetPlayerPrefsButton.Prefs pref in prefs)
		{
			GameObject button = Button("Toggle_" + pref);
			toggles.Add(button);
			SetPlayerPrefsButton toggle = button.AddComponent<SetPlayerPrefsButton>();
			toggle.config = pref;
			toggle.checkedObj = Make("Check", button);
		}
		Add<GoBackOnEscape>("Escape");
		ConnectButton();

		SendFeedBackController feedback = Add<SendFeedBackController>("Feedback");
		feedback.bgMail = Make("MailBox", feedback.gameObject);
		// The toggles list ends up holding the three preference toggles plus the feedback button.
		// That array of four becomes objectsToHide.
		toggles.Add(MessageButton("FeedbackButton", feedback.gameObject, "Show").gameObject);
		MessageButton("SendMail", feedback.bgMail, "Send");
		MessageButton("CloseMail", feedback.bgMail, "Close");
		feedback.objectsToHide = toggles.ToArray();
		// minCharactersToSend is 10.
		feedback.minCharactersToSend = 10;
		feedback.toAddress = "feedback@studio.example";
		feedback.subject = "Feedback";
		feedback.styleTexBox = new GUIStyle();
		feedback.stringEmail = string.Empty;
		feedback.stringStart = Text("WriteHere", feedback.gameObject);
	}

	// ------------------------------------------------------------------ Qestionaire

	public static void Questionnaire()
	{
		GameObject form = Make("Form");
		FormController controller = form.AddComponent<FormController>();
		controller.questions = new FormRadioController[3];
		for (int q = 0; q < 3; q++)
		{
			FormRadioController question = Add<FormRadioController>("q" + (q + 1), form);
			question.colorChoosed = new Color(1, 1, 0);
			question.colorDisabled = new Color(0.5f, 0.5f, 0.5f);
			question.radioObjects = new GameObject[3];
			for (int a = 0; a < 3; a++)
			{
				// Radios are named by question and letter: q1_a, q1_b, q1_c through q3_c. Each
				// one's fieldName copies that name.
				GameObject radio = Make("q" + (q + 1) + "_" + (char)('a' + a), question.gameObject);
				radio.AddComponent<TapGesture>();
				Text("Label", radio);
				// Each radio carries a TextMesh on itself, on top of the one inside its Label
				// child.
				radio.AddComponent<TextMesh>();
				radio.AddComponent<FormRadioBehaviour>().fieldName = radio.name;
				question.radioObjects[a] = radio;
			}
			// The controller gets the three questions in order, q1 to q3.
			controller.questions[q] = question;
		}
		GameObject send = Button("SendForm", form);
		FormSendButtonBehaviour button = send.AddComponent<FormSendButtonBehaviour>();
		button.buttonMesh = send.transform.GetComponentInChildren<MeshRenderer>();
		button.buttonUp = Blank();
		button.buttonDown = Blank();
		// The send button needs a third image, for its disabled state.
		button.buttonDisabled = Blank();
		Add<GoBackOnEscape>("Escape");
	}

	// ------------------------------------------------------------------ Facebook

	/// <summary>The Facebook button of the end screen, the leaderboard and the settings.</summary>
	public static ConnectFacebookBehaviour ConnectButton()
	{
		// The Settings, leaderboard and end scenes each call this, so every one of them has an
		// object named ConnectFacebook.
		GameObject button = Button("ConnectFacebook");
		ConnectFacebookBehaviour connect = button.AddComponent<ConnectFacebookBehaviour>();
		connect.message = Text("Message", button);
		connect.messageObject = connect.message.gameObject;
		connect.buttonBg = button.transform.GetComponentInChildren<MeshRenderer>().gameObject;
		connect.buttonUp = Blank();
		connect.buttonDown = Blank();
		connect.fbIcon = Make("Icon", button);
		connect.loadingIcon = Make("Loading", button);
		// The loading icon gets a renderer. The Facebook icon gets none.
		connect.loadingIcon.AddComponent<MeshRenderer>();
		return connect;
	}

	/// <summary>The friends' list with its prefab row.</summary>
	public static LearderBoardBehaviour Board()
	{
		LearderBoardBehaviour board = Add<LearderBoardBehaviour>("LeaderBoard");
		board.swipeItens = board.gameObject.AddComponent<SwipeScriptItens>();
		// The row is built as a root object and then given to EngineHost.Prefab, so the board's
		// friend rows are made from it.
		GameObject row = Make("FriendRow");
		UserRecordFrame frame = row.AddComponent<UserRecordFrame>();
		frame.nameText = Text("Name", row);
		frame.recordText = Text("Record", row);
		frame.photo = Make("Photo", row).AddComponent<MeshRenderer>();
		frame.meMark = Make("Me", row);
		// The me marker starts hidden in the row template.
		frame.meMark.SetActive(false);
		board.friendPrefab = EngineHost.Prefab(row);
		return board;
	}

	public static void Leaderboard()
	{
		Board();
		ConnectButton();
		Add<GoBackOnEscape>("Escape");
	}

	// ------------------------------------------------------------------ GiftScene

	public const int Dinos = 17;

	public static void Gift()
	{
		GiftScene gift = Add<GiftScene>("GiftScene");
		// The drop odds as set: dino 0.1, thunder 0.2, big, medium and small gold 0.1, 0.3 and
		// 0.6, idol 0.5. The gold and idol ranges are x-to-y pairs, for example 500 to 1000 for
		// big gold.
		gift.dinoProb = 0.1f;
		gift.thunderProb = 0.2f;
		gift.bigGoldProb = 0.1f;
		gift.mediumGoldProb = 0.3f;
		gift.smallGoldProb = 0.6f;
		gift.idolProb = 0.5f;
		gift.rangeBigGold = new Vector2(500, 1000);
		gift.rangeMediumGold = new Vector2(200, 500);
		gift.rangeSmallGold = new Vector2(50, 200);
		gift.rangeIdol = new Vector2(1, 3);
		gift.goldText = "estrelas";
		gift.idolText = "totens";
		gift.thunderText = "raio";
		gift.bigGold = Make("BigGold", gift.gameObject);
		gift.mediumGold = Make("MediumGold", gift.gameObject);
		gift.smallGold = Make("SmallGold", gift.gameObject);
		gift.idol = Make("Idol", gift.gameObject);
		gift.thunder = Make("Thunder", gift.gameObject);
		gift.dinos = new GameObject[Dinos];
		gift.dinoText = new string[Dinos];
		for (int i = 0; i < Dinos; i++)
		{
			// Dino0 to Dino16 are created, each paired with a text entry Dino 0 to Dino 16.
			gift.dinos[i] = Make("Dino" + i, gift.gameObject);
			gift.dinoText[i] = "Dino " + i;
		}
		// This hides only the children made so far: the five prizes and the 17 dinos. The text,
		// sound, touch button and egg halves are created afterwards, so they stay active.
		foreach (Transform prize in gift.transform) prize.gameObject.SetActive(false);
		// With Dinos = 17 this is 16, the last dino.
		gift.specialDinoID = Dinos - 1;
		gift.texto = Text("Prize", gift.gameObject);
		gift.soundFX = Add<AudioSource>("Sound", gift.gameObject);
		// TouchToContinue is parented under the gift object but leads back to MainMenu.
		gift.touch = SceneButton("TouchToContinue", gift.gameObject, "MainMenu").gameObject;
		gift.timeToWait = 3;
		// The speed-up button lives under its own root, SpeedUpArea, not under the gift object.
		gift.touchTimeScale = Button("SpeedUp", Make("SpeedUpArea")).AddComponent<TimeScaleTouch>();
		gift.eggTop = Make("EggTop", gift.gameObject);
		gift.eggTop.AddComponent<MeshRenderer>();
		gift.eggBottom = Make("EggBottom", gift.gameObject);
		gift.eggBottom.AddComponent<MeshRenderer>();
		gift.eggNormal = new Material();
		gift.eggGold = new Material();
		gift.goldOffset = gift.eggTop.AddComponent<MoveOffsetSecondTexture>();
		gift.goldOffset.offsetSpeedX = 0.5f;
		Add<GoBackOnEscape>("Escape");
	}

	// ------------------------------------------------------------------ Store

	public static readonly int[] StarPacks = { 1000, 2500, 6000, 13000, 30000, 70000 };

	public static void Store()
	{
		StoreManager store = Add<StoreManager>("StoreManager");
		StoreManager.ItemShop android = new StoreManager.ItemShop();
		android.platformToUse = PlatformTarget.ANDROID;
		android.keyToInit = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		for (int i = 0; i < 6; i++)
		{
			// Index i ties three things together: item ID i, package id stars(i + 1) and
			// StarPacks[i]. For example i = 2 gives package stars3 worth 6000. The loop stops at
			// 6, which is the length of StarPacks.
			android.ID_ITEM[i] = (StoreItens)i;
			android.id_pakage[i] = "com.studio.runner.stars" + (i + 1);
			android.valueItem[i] = StarPacks[i];
		}
		store.itemShopConfig = new StoreManager.ItemShop[] { android };
		store.timeToTryGetProducts = 5;
		Add<StoreKitEventListener>("StoreKitEventListener");

		StoreSectionsController sections = Add<StoreSectionsController>("Sections");
		sections.getCoins = Make("GetCoins", sections.gameObject);
		sections.freeCoins = Make("FreeCoins", sections.gameObject);
		for (int i = 0; i < 6; i++)
		{
			GameObject pack = Make("Package" + (i + 1), sections.getCoins);
			pack.AddComponent<TapGesture>();
			ItemGetCoinBehaviour item = pack.AddComponent<ItemGetCoinBehaviour>();
			item.ID_Item = (StoreItens)i;
			item.iconPakageCoin = Make("Icon", pack).AddComponent<MeshRenderer>();
			// Every package icon slot gets the same blank texture, whatever the pack's id.
			item.texturePakage1 = item.texturePakage2 = item.texturePakage3 = Blank();
			item.texturePakage4 = item.texturePakage5 = item.texturePakage6 = Blank();
			item.priceObject = Make("Price", pack);
			Text("PriceText", item.priceObject);
			item.buttonRenderer = Make("Button", pack).AddComponent<MeshRenderer>();
		}
		// Both sections are filled before they are hidden, so their children exist but are
		// inactive until a section controller shows them.
		FreeCoins(sections.freeCoins);
		sections.getCoins.SetActive(false);
		sections.freeCoins.SetActive(false);

		BuyCoinsButton buyCoins = Button("BuyCoinsButton").AddComponent<BuyCoinsButton>();
		buyCoins.logo = buyCoins.transform.GetComponentInChildren<MeshRenderer>().gameObject;
		buyCoins.buttonUp = Blank();
		buyCoins.buttonDown = Blank();
		// The buy and get buttons both drive the same sections controller.
		buyCoins.controller = sections;
		GetCoinsButton getCoins = Button("GetCoinsButton").AddComponent<GetCoinsButton>();
		getCoins.logo = getCoins.transform.GetComponentInChildren<MeshRenderer>().gameObject;
		getCoins.buttonUp = Blank();
		getCoins.buttonDown = Blank();
		getCoins.controller = sections;

		GameObject items = Make("StoreItems");
		// The upgrade entries as set: most cost 500 with max level 5. Raio costs 300 up to 6,
		// Totem 200 up to 99, Multiplicador 2000 up to 5.
		Upgrade(items, StoreItem.ItemType.pterodatilo, "Pterodatilo", 500, 5);
		Upgrade(items, StoreItem.ItemType.doubleCoins, "DoubleCoins", 500, 5);
		Upgrade(items, StoreItem.ItemType.magnet, "Magnet", 500, 5);
		Upgrade(items, StoreItem.ItemType.pimenta, "Pimenta", 500, 5);
		Upgrade(items, StoreItem.ItemType.raio, "Raio", 300, 6);
		Upgrade(items, StoreItem.ItemType.specialCoin, "Totem", 200, 99);
		Upgrade(items, StoreItem.ItemType.multiplicador, "Multiplicador", 2000, 5);

		PlayMakerFSM menu = Add<PlayMakerFSM>("StoreMenu");
		// The store menu starts on upgrades. show_upgrades and show_characters both have an empty
		// from-state name.
		menu.Fsm.StartState = "upgrades";
		menu.Fsm.AddTransition("", "show_upgrades", "upgrades");
		menu.Fsm.AddTransition("", "show_characters", "characters");
		menu.Fsm.Start();
		foreach (string section in new string[] { "upgrades", "characters" })
		{
			GameObject tab = Make("Tab_" + section);
			tab.AddComponent<TouchScript.Gestures.PressGesture>();
			SectionButton button = tab.AddComponent<SectionButton>();
			// Each tab sends show_ plus its section name, so the tab names have to match the
			// targets of the transitions above.
			button.eventSection = "show_" + section;
			button.sectionsFsm = menu;
		}
		Add<GoBackOnEscape>("Escape");
	}

	private static void FreeCoins(GameObject section)
	{
		FreeCoinsController free = section.AddComponent<FreeCoinsController>();
		free.valueLikeFacebook = 500;
		free.valuePostFaceBook = 300;
		free.valueFollowTwitter = 200;
		free.valueAddFriend = 100;
		free.valueWatchMovie = 1000;
		// A used free-coin offer comes back after 24 hours.
		free.hoursToReactive = 24;
		free.urlToLike = "https://fanpage.example/pages/dino-game";
		free.urlToFollow = "https://social.example/dinogame";
		// One item is built for each value of the typeFreeCoin enum, so adding a value to that
		// enum also adds an item here.
		foreach (typeFreeCoin type in System.Enum.GetValues(typeof(typeFreeCoin)))
		{
			GameObject go = Make("Free_" + type, section);
			go.AddComponent<TapGesture>();
			ItemFreeCoinBehaviour item = go.AddComponent<ItemFreeCoinBehaviour>();
			item.typeItem = type;
			item.priceObject = Make("Price", go);
			Text("PriceText", item.priceObject);
			item.checkObject = Make("Check", go);
			item.iconFreeCoin = Make("Icon", go).AddComponent<MeshRenderer>();
			item.buttonRenderer = Make("Button", go).AddComponent<MeshRenderer>();
			item.buttonUp = Blank();
			item.buttonDown = Blank();
		}
	}

	private static void Upgrade(GameObject items, StoreItem.ItemType type, string name, int price, int maxLevel)
	{
		// Each upgrade becomes its own object, named after the upgrade plus Item, under
		// StoreItems, with a buy button named after the upgrade plus Buy.
		StoreItem item = Add<StoreItem>(name + "Item", items);
		item.type = type;
		item.nameItem = name;
		item.price = price;
		item.maxLevel = maxLevel;
		BuyButton buy = Button(name + "Buy", item.gameObject).AddComponent<BuyButton>();
		buy.logo = buy.transform.GetComponentInChildren<MeshRenderer>().gameObject;
		buy.buttonUp = Blank();
		buy.buttonDown = Blank();
		buy.soundPress = new AudioClip();
	}

	// ------------------------------------------------------------------ GameScene

	public const float RightLimit = 5f;
	/// <summary>
	/// Lanes sit at x = -5, 0 and 5. Lane indices -1, 0 and 1 are multiplied by RightLimit to reach
	/// them, and the player is limited to the same two bounds.
	/// </summary>
	public const float LeftLimit = -5f;

	public static void GameScene()
	{
		// Graphs and the game scripts find this object by its GameControl tag.
		GameObject controlObject = Make("GameControl", null, "GameControl");
		controlObject.AddComponent<TouchScript.TouchManager>();
		PlayMakerFSM controlFsm = controlObject.AddComponent<PlayMakerFSM>();
		controlFsm.Fsm.Start();
		GameControl control = controlObject.AddComponent<GameControl>();

		// Player has to come before Hud, because Hud writes the HUD objects into the player's
		// fields. Camera returns the camera object that the cut scene controller takes below.
		PlayerBehaviour player = Player();
		AudioGameManager audio = Audio();
		GameObject hudCamera = Hud(control, player);
		GameObject camera = Camera(control);
		Track(control);
		Sky(control);

		control.speed_multiplier = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		control.dificulty_curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		// Speeds, as the fields are named, start at 20 and reach 40 over 2 minutes.
		control.gameStartSpeed = 20;
		control.gameMaxSpeed = 40;
		control.minutesToGetMaxSpeed = 2;
		control.material_curved_shader = new Material[] { new Material() };
		control.shader_curve = new Vector4(0.001f, -0.002f, 0, 0);
		control.use_shader_curve = true;
		control.secondsPerPoints = 0.1f;
		control.secondsToCanChangeCurve = 3;
		control.changeCurveVelocity = 2;
		control.SpeedupPower = 10;
		control.kiteHigh = 6;
		control.powerUpPoints = 50;
		// Five power-up time steps, 5 to 13 seconds, each 2 seconds longer than the last.
		control.powerUpTimeSteps = new float[] { 5, 7, 9, 11, 13 };
		control.timeToAppearPowerUp = 10;
		control.timeToSave = 1;
		control.boostPower = 20;
		control.boostMultiplier = 2;
		control.levelStar = Make("LevelStar", controlObject);
		control.boostLogo = Make("BoostLogo", hudCamera);
		control.boostLogo.SetActive(false);

		// The kite is made as a live child of the player at (0, 2, 0) and then used as kitePrefab.
		GameObject kite = Make("Kite", player.gameObject, 0, 2, 0);
		Make("KiteModel", kite).AddComponent<Animator>();
		control.kitePrefab = kite;

		CutSceneController cut = Add<CutSceneController>("CutScene");
		cut.touch = Make("Touch", cut.gameObject);
		cut.cameraCutScene = camera;
		cut.hud = hudCamera.GetComponent<HudCameraController>();
		cut.audio = audio;
		cut.speed = 8;
		control.cutSceneController = cut;

		// Graphs is added last. Its Awake looks up the Player and GameControl tags and the FSM on
		// Camera.main's parent, and all three exist by this point.
		Add<Graphs>("Graphs");
	}

	/// <summary>Lane and jump graphs of the player, as PlayMaker tables.</summary>
	private static void LaneGraph(Fsm fsm)
	{
		// Graphs moves the player by reading these state names: GOING_RIGHT and GOING_LM add
		// laneSpeed * dt to x, while GOING_LEFT and GOING_RM subtract it. With laneSpeed 25 at
		// 1/30 s that is about 0.83 per frame, so covering one lane of 5 takes 6 frames.
		fsm.StartState = "MIDDLE";
		fsm.AddTransition("MIDDLE", "swipe_right", "GOING_RIGHT");
		fsm.AddTransition("GOING_RIGHT", "check", "RIGHT");
		// A cancel turns a move back the way it came: GOING_RIGHT becomes GOING_RM and the
		// reverse, and GOING_LEFT and GOING_LM swap the same way. The player is never left stuck
		// between lanes.
		fsm.AddTransition("GOING_RIGHT", "cancel", "GOING_RM");
		// A swipe only starts a move from a lane state. From RIGHT only swipe_left is listed, and
		// from LEFT only swipe_right.
		fsm.AddTransition("RIGHT", "swipe_left", "GOING_RM");
		fsm.AddTransition("GOING_RM", "check", "MIDDLE");
		fsm.AddTransition("GOING_RM", "cancel", "GOING_RIGHT");
		fsm.AddTransition("MIDDLE", "swipe_left", "GOING_LEFT");
		fsm.AddTransition("GOING_LEFT", "check", "LEFT");
		fsm.AddTransition("GOING_LEFT", "cancel", "GOING_LM");
		fsm.AddTransition("LEFT", "swipe_right", "GOING_LM");
		fsm.AddTransition("GOING_LM", "check", "MIDDLE");
		fsm.AddTransition("GOING_LM", "cancel", "GOING_LEFT");
		fsm.Start();
	}

	private static void JumpGraph(Fsm fsm)
	{
		// With Graphs' defaults, a jump climbs jumpSpeed 12 per second, which is 0.4 per frame.
		// The y value reaches 3.2 on the eighth frame, at or above jumpHeight 3, and Graphs sends
		// fall.
		fsm.StartState = "RUNNING";
		fsm.AddTransition("RUNNING", "swipe_up", "JUMPING");
		fsm.AddTransition("JUMPING", "fall", "FALLING");
		fsm.AddTransition("FALLING", "landed", "RUNNING");
		fsm.AddTransition("JUMPING", "swipe_down", "FORCE_DOWN");
		fsm.AddTransition("FALLING", "swipe_down", "FORCE_DOWN");
		// A forced drop lands in CRAWLING, not RUNNING. Graphs then sends stand once crawling
		// passes crawlTime 0.8 s, which takes about 25 frames at 1/30 s.
		fsm.AddTransition("FORCE_DOWN", "landed", "CRAWLING");
		fsm.AddTransition("RUNNING", "swipe_down", "CRAWLING");
		fsm.AddTransition("CRAWLING", "stand", "RUNNING");
		// fly and cancel have an empty from-state name. In FLYING, Graphs leaves the player's
		// height alone.
		fsm.AddTransition("", "fly", "FLYING");
		fsm.AddTransition("FLYING", "land", "RUNNING");
		fsm.AddTransition("FLYING", "swipe_down", "drop");
		fsm.AddTransition("drop", "land", "RUNNING");
		fsm.AddTransition("", "cancel", "RUNNING");
		fsm.Start();
	}

	private static PlayerBehaviour Player()
	{
		GameObject go = Make("Player", null, "Player");
		// The player starts in the middle lane at ground height.
		go.transform.localPosition = new Vector3(0, 0, 0);
		// The collider is 2.5 tall and centred at y 1, so it spans y -0.25 to 2.25.
		Box(go, 1, 2.5f, 1, false).center = new Vector3(0, 1, 0);
		go.AddComponent<Rigidbody>();
		// The lane FSM is added first and the jump FSM second, then each is wired to its field by
		// reference.
		PlayMakerFSM basic = go.AddComponent<PlayMakerFSM>();
		PlayMakerFSM jump = go.AddComponent<PlayMakerFSM>();
		LaneGraph(basic.Fsm);
		JumpGraph(jump.Fsm);
		PlayerBehaviour player = go.AddComponent<PlayerBehaviour>();
		player.basicFsm = basic;
		player.jumpFsm = jump;
		player.leftLimit = LeftLimit;
		player.rightLimit = RightLimit;
		player.maxLife = 3;
		player.blinkingTime = 2;
		player.recoverTime = 5;
		player.starsComboTime = 1;
		player.enemyDistanceClose = -4;
		player.enemyDistanceFar = -15;
		player.enemyDistanceDeath = -3;
		// The character children carry their own tags, CaveMan and CaveGirl, and the first one is
		// selected.
		player.chars = new GameObject[] { Character("CaveMan", go), Character("CaveGirl", go) };
		player.selectedCharacter = player.chars[0];

		GameObject dino = Make("Dinosaur", go);
		dino.AddComponent<Animator>();
		player.selectedEnemy = dino;

		// The magnet child is tagged PlayerCoins and holds a trigger sphere of radius 2.
		GameObject magnet = Make("Magnet", go, "PlayerCoins");
		magnet.AddComponent<SphereCollider>().radius = 2;
		magnet.GetComponent<SphereCollider>().isTrigger = true;

		player.starFx = Effect("StarFx", go);
		player.damageFx = Effect("DamageFx", go);
		player.powerUpFx = Effect("PowerUpFx", go);
		player.smokeFx = Make("SmokeFx", go);
		player.magnetFx = Make("MagnetFx", go);
		player.speedFx = Make("SpeedFx", go);
		player.efeitoGaita = Make("Gaita", go);
		// The magnet and speed effects start hidden. The star, damage and power-up effects are
		// Animation components on objects that stay active.
		player.magnetFx.SetActive(false);
		player.speedFx.SetActive(false);
		return player;
	}

	private static GameObject Character(string tag, GameObject player)
	{
		GameObject c = Make(tag, player, tag);
		c.AddComponent<Animator>();
		c.AddComponent<Animation>();
		Make("Mesh", c).AddComponent<SkinnedMeshRenderer>();
		return c;
	}

	private static Animation Effect(string name, GameObject parent)
	{
		GameObject fx = Make(name, parent);
		fx.AddComponent<MeshRenderer>();
		return fx.AddComponent<Animation>();
	}

	private static AudioGameManager Audio()
	{
		// The manager is found by its AudioManager tag. Its own AudioSource sits next to the many
		// child sources below.
		GameObject go = Make("AudioManager", null, "AudioManager");
		go.AddComponent<AudioSource>();
		AudioGameManager audio = go.AddComponent<AudioGameManager>();
		audio.coinCollect = new AudioClip();
		audio.yes = new AudioClip();
		audio.no = new AudioClip();
		audio.bgMusic = Source("bgMusic", go);
		// Only the background music loops.
		audio.bgMusic.loop = true;
		audio.hit = Source("hit", go);
		audio.dinoRoar = Source("dinoRoar", go);
		audio.dinoSteps = Source("dinoSteps", go);
		audio.specialCoinCollect = Source("specialCoinCollect", go);
		audio.powerUpCollect = Source("powerUpCollect", go);
		audio.magnetCollect = Source("magnetCollect", go);
		audio.pterodactylSoundFX = Source("pterodactyl", go);
		audio.speedSoundFX = Source("speed", go);
		audio.screamMan = Source("screamMan", go);
		audio.screamGirl = Source("screamGirl", go);
		audio.switchTrack = Source("switchTrack", go);
		audio.jump = Source("jump", go);
		audio.crawl = Source("crawl", go);
		audio.jackpotFx = Source("jackpotFx", go);
		audio.jackpotSpinning = Source("jackpotSpinning", go);
		audio.thunder = Source("thunder", go);
		return audio;
	}

	private static AudioSource Source(string name, GameObject parent)
	{
		AudioSource source = Add<AudioSource>(name, parent);
		// Every source gets its own new clip.
		source.clip = new AudioClip();
		return source;
	}

	private static PowerUpHud Bar(string name, GameObject parent)
	{
		PowerUpHud bar = Add<PowerUpHud>(name, parent);
		bar.planeMeshBar = Make("Bar", bar.gameObject);
		return bar;
	}

	private static GameObject Hud(GameControl control, PlayerBehaviour player)
	{
		GameObject go = Make("HudCamera", null, "HudCamera");
		HudCameraController hud = go.AddComponent<HudCameraController>();
		hud.powerHud = Make("PowerHud", go);
		hud.coinsHud = Make("CoinsHud", go);
		player.coinsHud = Text("CoinsText", hud.coinsHud).gameObject;
		player.coinsHud.AddComponent<HudTextBehaviour>();
		hud.pointsHud = Make("PointsHud", go);
		hud.pauseHud = Make("PauseHud", go);
		hud.multiplierText = Text("Multiplier", go).gameObject;
		hud.multiplierTextShadow = Text("MultiplierShadow", go).gameObject;
		// Five HUD parts start hidden: power, coins, points, pause and the multiplier text.
		// MultiplierShadow is not in that list, so it stays active.
		foreach (GameObject g in new GameObject[] { hud.powerHud, hud.coinsHud, hud.pointsHud, hud.pauseHud, hud.multiplierText }) g.SetActive(false);

		hud.saveMeHud = Make("SaveMeHud", go);
		GameObject saveButton = Make("SaveMeButton", hud.saveMeHud);
		saveButton.AddComponent<PressGesture>();
		SaveMeButton save = saveButton.AddComponent<SaveMeButton>();
		save.totemCount = Text("TotemCount", hud.saveMeHud);
		save.totemPrice = Text("TotemPrice", hud.saveMeHud);
		save.timer = Text("Timer", hud.saveMeHud);
		save.screen = Make("Screen", hud.saveMeHud);
		save.saveMeHud = hud.saveMeHud;
		save.speed = 1;
		// The save-me screen counts from 5 at speed 1 and starts hidden.
		save.timeCount = 5;
		hud.saveMeHud.SetActive(false);

		// The player and the HUD share the same points object.
		player.pointsHud = hud.pointsHud;
		control.pointsText = Text("PointsText", hud.pointsHud);

		PowerUpHudControl bars = Add<PowerUpHudControl>("PowerUpHudControl", hud.powerHud);
		control.magnetHud = Bar("MagnetBar", bars.gameObject);
		control.kiteHud = Bar("KiteBar", bars.gameObject);
		control.speedupHud = Bar("SpeedupBar", bars.gameObject);
		control.doubleCoinsHud = Bar("DoubleCoinsBar", bars.gameObject);
		// The order of the bars is magnet, kite, speedup, double coins, the same as the control
		// fields set just above.
		bars.power = new PowerUpHud[] { control.magnetHud, control.kiteHud, control.speedupHud, control.doubleCoinsHud };
		control.powerUpHud = bars;

		HealthHud health = Add<HealthHud>("HealthHud", go);
		health.life = Make("Life", health.gameObject);
		health.opponent = Make("Opponent", health.gameObject);
		player.healthHud = health.gameObject;

		JackPotHud jackPot = Add<JackPotHud>("JackPotHud", go);
		jackPot.obj = Make("JackPotWindow", jackPot.gameObject);
		jackPot.roletas = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			jackPot.roletas[i] = Make("Roleta" + i, jackPot.obj);
			jackPot.roletas[i].AddComponent<RotateObjectBehaviour>();
		}
		// The three reels are built under the jackpot window, and the window starts hidden.
		jackPot.obj.SetActive(false);
		player.jackPot = jackPot;

		FacebookGameplayBehavior friend = Add<FacebookGameplayBehavior>("FriendToBeat", go);
		friend.hud = Make("FriendHud", friend.gameObject);
		friend.pointsText = Text("FriendPoints", friend.hud);
		friend.face = Make("FriendFace", friend.hud).AddComponent<MeshRenderer>();
		friend.defaultFace = Blank();

		control.leftHud = Make("LeftHud", go);
		control.rightHud = Make("RightHud", go);
		return go;
	}

	private static GameObject Camera(GameControl control)
	{
		// The rig sits at (0, 4, -6). It carries the camera FSM, while the camera itself is its
		// child.
		GameObject rig = Make("CameraRig", null, 0, 4, -6);
		CameraMoveBehaviour move = rig.AddComponent<CameraMoveBehaviour>();
		move.defaultFov = 60;
		PlayMakerFSM fsm = rig.AddComponent<PlayMakerFSM>();
		fsm.Fsm.StartState = "up";
		fsm.Fsm.AddTransition("up", "go_down", "down");
		fsm.Fsm.AddTransition("down", "go_up", "up");
		// boost has an empty from-state name, and only go_up leaves it. Graphs counts time spent
		// in boost and calls StopBoost after boostTime.
		fsm.Fsm.AddTransition("", "boost", "boost");
		fsm.Fsm.AddTransition("boost", "go_up", "up");
		fsm.Fsm.Start();

		GameObject cam = Make("Main Camera", rig, 0, 0, 0);
		// The tag makes this object Camera.main. Graphs reads the FSM from Camera.main's parent,
		// so the camera must stay a direct child of this rig.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<Animation>();
		Box(cam, 1, 1, 1, false);
		// The kinematic body and solid box let the camera register the cameraCollider zones of the
		// track, and CameraColliderBehaviour holds the rig's FSM.
		cam.AddComponent<Rigidbody>().isKinematic = true;
		CameraColliderBehaviour collider = cam.AddComponent<CameraColliderBehaviour>();
		collider.cameraPfsm = fsm;
		collider.speed = 5;
		return cam;
	}

	private static void Sky(GameControl control)
	{
		// The sky sits well above and ahead of the track, at (0, 30, 200). Its MoveOffset scrolls
		// at 0.02.
		GameObject sky = Make("Sky", null, 0, 30, 200);
		sky.AddComponent<MeshRenderer>();
		control.skyPlane = sky.AddComponent<MoveOffset>();
		control.skyPlane.offsetSpeedX = 0.02f;
		control.skyBg = sky;
	}

	// ------------------------------------------------------------------ the track

	private static void Track(GameControl control)
	{
		GameObject floor = Make("Floor", null, "Floor");
		// With its centre at z 500, a length of 1000 and a height of 0.2, the floor runs from z 0
		// to 1000 and its top is at y = 0, which is the player's ground height.
		floor.transform.localPosition = new Vector3(0, -0.1f, 500);
		Box(floor, 30, 0.2f, 1000, false);

		LevelBlocksNew level = Add<LevelBlocksNew>("Level");
		level.maxActiveBlocks = 6;
		level.hardProbability = 0.3f;
		// The initial and boost blocks pass null for the obstacle. TrackBlock returns for those
		// difficulties before it reads the obstacle.
		level.initialBlock = new Block[] { TrackBlock(level.gameObject, "Initial", Block.Dificulty.initial, null, 0, false) };
		level.boostBlock = TrackBlock(level.gameObject, "Boost", Block.Dificulty.boost, null, 0, false);
		// The boost's stretch has no obstacle: its intro and its boostTime at boostPower cover about 230 units.
		for (int p = 3; p < 24; p++) Make("Piece" + p, level.boostBlock.gameObject, 0, 0, p * 10).AddComponent<BlockPiece>();
		string[] easy = { "Block", "Creep", "Block", "Box" };
		// Easy blocks trace as: i = 0 Block at x -5 with kite, i = 1 Creep at x 0 with jackpot, i
		// = 2 Block at x 5 with kite, i = 3 Box at x -5 with jackpot.
		for (int i = 0; i < easy.Length; i++) TrackBlock(level.gameObject, "Easy" + i, Block.Dificulty.easy, easy[i], i % 3 - 1, i % 2 == 0);
		// Hard blocks are all BlockDie, at x -5, 0 and 5, with kites at i = 0 and 2 and a jackpot
		// at i = 1.
		for (int i = 0; i < 3; i++) TrackBlock(level.gameObject, "Hard" + i, Block.Dificulty.hard, "BlockDie", i - 1, i % 2 == 0);
	}

	/// <summary>
	/// A block of three pieces along z: a row of stars in each lane, an obstacle of the given tag
	/// in a lane, a totem, a gift, a kite or a jackpot, and a camera zone.
	/// </summary>
	private static Block TrackBlock(GameObject level, string name, Block.Dificulty dificulty, string obstacle, int lane, bool kite)
	{
		GameObject go = Make(name, level);
		Block block = go.AddComponent<Block>();
		block.dificulty = dificulty;
		block.pieceSize = 10;
		// Three pieces at z = 0, 10 and 20 match pieceSize 10, so a plain block is 30 long. The
		// boost block adds pieces 3 to 23 on top of these.
		for (int p = 0; p < 3; p++) Make("Piece" + p, go, 0, 0, p * 10).AddComponent<BlockPiece>();

		for (int row = -1; row <= 1; row++)
		{
			// Nine stars per block: one at each lane x (-5, 0, 5), at z = 4, 7 and 10 in each,
			// each with probability 0.9.
			for (int s = 0; s < 3; s++) Star(go, row * RightLimit, 4 + s * 3, false, false, 0.9f);
		}
		// Initial and boost blocks stop here with stars only. Everything below applies to easy and
		// hard blocks.
		if (dificulty == Block.Dificulty.initial || dificulty == Block.Dificulty.boost) return block;

		GameObject hit = Make(obstacle, go, lane * RightLimit, 0.5f, 24);
		// The obstacle's tag equals its name (Block, Creep, Box or BlockDie). It sits at z 24 in
		// the chosen lane.
		hit.tag = obstacle;
		Box(hit, 2, 1, 1, false);
		// One totem in the middle lane and one gift in the right lane, both at height 1 and z 28,
		// with probability 0.3.
		Star(go, 0, 1, 28, true, false, 0.3f);
		Star(go, RightLimit, 1, 28, false, true, 0.3f);

		if (kite)
		{
			// A kite goes in the left lane at z 18. The jackpot goes in the right lane at the same
			// z.
			KiteBehaviour pickup = Make("KitePickup", go, -RightLimit, 1, 18).AddComponent<KiteBehaviour>();
			Box(pickup.gameObject, 1, 1, 1, true);
			pickup.model = Make("Model", pickup.gameObject);
		}
		else
		{
			JackPotBehaviour jackPot = Make("JackPotPickup", go, RightLimit, 1, 18).AddComponent<JackPotBehaviour>();
			Box(jackPot.gameObject, 1, 1, 1, true);
			jackPot.model = Make("Model", jackPot.gameObject);
		}

		// Decor sits at x 12, outside the lanes at -5 to 5.
		RandomObjects decor = Make("Decor", go, 12, 0, 15).AddComponent<RandomObjects>();
		decor.objects = new GameObject[] { Make("Tree", decor.gameObject), Make("Rock", decor.gameObject), Make("Bush", decor.gameObject) };

		// Near the block's start, so the zone never reaches the camera in the frame the obstacle reaches the runner.
		GameObject zone = Make("CameraZone", go, 0, 4, 2);
		zone.tag = "cameraCollider";
		// The zone is 30 wide, the full width of the floor, so it covers every lane.
		Box(zone, 30, 10, 1, true);
		return block;
	}

	private static void Star(GameObject block, float x, float z, bool special, bool gift, float probability)
	{
		// Ground-level stars use height 0.5, the same height as the obstacles.
		Star(block, x, 0.5f, z, special, gift, probability);
	}

	private static void Star(GameObject block, float x, float y, float z, bool special, bool gift, float probability)
	{
		// The object's name follows its kind: special wins over gift, and anything else is named
		// Star.
		GameObject go = Make(special ? "Totem" : gift ? "Gift" : "Star", block, x, y, z);
		Box(go, 1, 1, 1, true);
		CollectableCoinBehaviour star = go.AddComponent<CollectableCoinBehaviour>();
		star.coinValue = 1;
		star.special = special;
		star.gift = gift;
		star.probability = probability;
		star.yellowStar = Make("Yellow", go);
		star.redStar = Make("Red", go);
	}

	// ------------------------------------------------------------------ end of the run

	private static GameObject Character(string name)
	{
		// This overload builds a standalone root model with a renderer directly on it. The Player
		// overload above parents its model, tags it and puts the renderer on a child.
		GameObject c = Make(name);
		c.AddComponent<SkinnedMeshRenderer>();
		return c;
	}

	public static void NewHighscore()
	{
		RecordScene record = Add<RecordScene>("RecordScene");
		record.charMan = Character("CaveMan");
		record.charGirl = Character("CaveGirl");
		record.record = Text("Record", record.gameObject);
		record.recordShadow = Text("RecordShadow", record.gameObject);
		// Program taps ContinueButton after the run, which leads from here to End_Game_Uga.
		SceneButton("ContinueButton", null, "End_Game_Uga");
	}

	public static void EndGame()
	{
		DeathHudBehaviour death = Add<DeathHudBehaviour>("DeathHud");
		death.pointsText = Text("MatchPoints", death.gameObject);
		death.coinsText = Text("MatchStars", death.gameObject);
		death.waitingFacebook = Make("WaitingFacebook", death.gameObject);
		Board();
		// The end screen's button label is set here. The other ConnectButton callers keep the text
		// they start with.
		ConnectButton().message.text = "Conectar no Facebook";
		// Program taps MenuButton next, which returns to MainMenu for the leaderboard and settings
		// steps.
		SceneButton("MenuButton", null, "MainMenu");
		Add<GoBackOnEscape>("Escape");
	}
}
