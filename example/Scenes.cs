/*
 * Builds the two scenes in code, the menu at index 0 and the game at index 1. Register gives
 * SceneManager one builder per index, and each builder runs through Build. Build empties the four
 * shared lookups (windows, bars, covers, holds), lets the scene code fill them again and sets
 * built. The helpers Obj, Add, Label, Btn, Window and Bar create objects, attach components and
 * record windows and bars as they go. Player reads these lookups to decide what a tap can reach
 * and what the screen shows, and clears built once it has run the new scene's extra frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What the two Unity scenes hold, built in code: the objects, the components' fields as the
/// Inspector would set them, and each button's On Click.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Every object made by Window, active or not; Player.Screen lists only those active in the
	/// hierarchy.
	/// </summary>
	public static readonly List<GameObject> windows = new List<GameObject> ();
	/// <summary>
	/// The images made by Bar; Player.Screen prints their fillAmount where other images get their
	/// sprite name.
	/// </summary>
	public static readonly List<Image> bars = new List<Image> ();
	// A button under an active cover (a lock, a price tag) can't be reached by a tap.
	public static readonly Dictionary<GameObject, GameObject> covers = new Dictionary<GameObject, GameObject> ();
	// Pointer down and up, for buttons that wire them.
	public static readonly Dictionary<GameObject, Action[]> holds = new Dictionary<GameObject, Action[]> ();
	// Set when a scene is built, so the host runs its first frame before showing it.
	public static bool built;

	/// <summary>
	/// Engine.Load runs these builders with its loading flag set, so AddComponent and SetActive
	/// start no Awake or OnEnable until Load activates the active root objects afterwards.
	/// </summary>
	public static void Register ()
	{
		SceneManager.Register (0, () => Build (Menu));
		SceneManager.Register (1, () => Build (Game));
	}

	static void Build (Action scene)
	{
		// Cleared first, because the previous scene's objects are already destroyed and must not
		// stay reachable through these lookups.
		windows.Clear ();
		bars.Clear ();
		covers.Clear ();
		holds.Clear ();
		scene ();
		// Set only after the scene code has finished, so Player.Step runs one more frame that
		// gives the new scene's components their Start.
		built = true;
	}

	static GameObject Obj (string name, GameObject parent = null, bool active = true)
	{
		GameObject g = new GameObject (name);
		if (parent != null) {
			// The parent is set before SetActive, so activeInHierarchy already counts the parent:
			// a child made active under an inactive window stays hidden and out of
			// FindObjectsOfType.
			g.transform.SetParent (parent.transform);
		}
		g.SetActive (active);
		return g;
	}

	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component
	{
		// Each component gets an object of its own, named after the argument.
		return Obj (name, parent, active).AddComponent<T> ();
	}

	static GameObject Label (string name, GameObject parent, string text, bool active = true)
	{
		Text t = Add<Text> (name, parent, active);
		t.text = text;
		// Returns the GameObject rather than the Text, so the result can fill GameObject fields
		// and the covers map directly.
		return t.gameObject;
	}

	static GameObject Btn (string name, GameObject parent, Action click)
	{
		Button b = Add<Button> (name, parent);
		// A null click adds nothing to the multicast, and Invoke on an empty list does nothing;
		// the reward and youtube buttons rely on this and add their listener later.
		b.onClick.AddListener (click);
		return b.gameObject;
	}

	static GameObject Window (string name, GameObject parent = null, bool active = false)
	{
		// Windows start inactive unless the caller passes true, as only main does.
		GameObject w = Obj (name, parent, active);
		windows.Add (w);
		return w;
	}

	static Image Bar (string name, GameObject parent = null)
	{
		Image i = Add<Image> (name, parent);
		bars.Add (i);
		return i;
	}

	static Sprite[] Sprites (string prefix, int count)
	{
		// Names run from 1, so Sprites ("rod", 7) gives rod1 to rod7.
		return Enumerable.Range (1, count).Select (i => new Sprite (prefix + i)).ToArray ();
	}

	static GameObject[] Marks (string prefix, GameObject parent)
	{
		// Two inactive "EQUIPPED" labels named prefix1 and prefix2, so a ShopRod or float index n
		// must be 1 or 2.
		return new[] { Label (prefix + 1, parent, "EQUIPPED", false), Label (prefix + 2, parent, "EQUIPPED", false) };
	}

	// A shop entry: its button with the BuyRod on it, and its price tag.
	static BuyRod ShopRod (string name, int n, int cost, int countRod, GameObject shop, MenuController mc, GameObject[] marks)
	{
		GameObject button = Obj (name + n, shop);
		button.AddComponent<Button> ();
		BuyRod rod = button.AddComponent<BuyRod> ();
		rod.indefin = n;
		rod.cost = cost;
		rod.CountRod = countRod;
		rod.menuCntrl = mc;
		// The price tag is active and named, for example, rodPrice1, but it is not entered in
		// covers, so it does not block the button.
		rod.priceObject = Label (name + "Price" + n, shop, cost.ToString ());
		// marks [n - 1] is this entry's own mark, and equips is the array shared by both entries
		// of the same kind.
		rod.Equip = marks [n - 1];
		rod.equips = marks;
		return rod;
	}

	static void Menu ()
	{
		MenuController mc = Add<MenuController> ("MenuController");

		GameObject main = mc.windowMain = Window ("main", null, true);
		mc.textMoney = Add<Text> ("money", main);
		mc.chooseLocation = Add<Text> ("chooseLocation", main);
		mc.chooseLocation.text = "CHOOSE A LOCATION";
		mc.fishLocations = new[] { Label ("lake", main, "LAKE", false), Label ("river", main, "RIVER", false) };
		Btn ("location1", main, () => mc.SelectLocation (0));
		GameObject location2 = Btn ("location2", main, () => mc.SelectLocation (1));
		// The active price label covers location2, so a tap cannot reach that button while the
		// label is shown, and buyLocation sits under the label, so it goes away with it.
		mc.costObj = covers [location2] = Label ("locationCost", main, "1000");
		// BuyNewLocation leaves saving the money to Save, and the shop leaves checking the coils to
		// CheckCoils: the buttons run both.
		GameObject buyLocation = Btn ("buyLocation", mc.costObj, mc.BuyNewLocation);
		// Listeners run in the order they were added, so Save runs after BuyNewLocation within the
		// same tap.
		buyLocation.GetComponent<Button> ().onClick.AddListener (mc.Save);
		GameObject missions = Btn ("missions", main, mc.OpenWindowMissions);
		GameObject shopButton = Btn ("shop", main, mc.OpenWindowShop);
		// CheckCoils runs after OpenWindowShop within the same tap.
		shopButton.GetComponent<Button> ().onClick.AddListener (mc.CheckCoils);
		missions.transform.position = new Vector3 (-3, -2);
		shopButton.transform.position = new Vector3 (3, -2);
		GameObject reward = Btn ("reward", main, null);
		// The listener is bound to the GBNHZbtnReward instance added here, so its Awake waits for
		// the activation at the end of the load.
		reward.GetComponent<Button> ().onClick.AddListener (reward.AddComponent<GBNHZbtnReward> ().BtnShowReward);
		GameObject youtube = Btn ("youtube", main, null);
		youtube.GetComponent<Button> ().onClick.AddListener (youtube.AddComponent<ButtonYouTube> ().OpenUrlYouTube);

		GameObject window = mc.windowMissions = Window ("missionsWindow");
		mc.textMissions = Add<Text> ("missionsTitle", window);
		mc.textMissions.text = "MISSIONS";
		mc.lockMissions = new GameObject[30];
		for (int i = 1; i <= 30; i++) {
			int n = i;
			// n copies i so that each lambda keeps its own number, because the for variable is
			// shared across iterations. Each active lockN covers missionN, and lockMissions [n -
			// 1] holds it, so mission 1 goes with index 0.
			covers [Btn ("mission" + n, window, () => mc.SelectMission (n))] = mc.lockMissions [n - 1] = Obj ("lock" + n, window);
		}

		GameObject shop = mc.windowShop = Window ("shopWindow");
		mc.textMoneyLocation = Add<Text> ("shopMoney", shop);
		GameObject[] rodMarks = mc.equipMainRods = Marks ("rodMark", shop);
		GameObject[] oldMarks = Marks ("oldColorMark", shop), newMarks = Marks ("newColorMark", shop);
		// Four marks in this order: oldColorMark1, oldColorMark2, newColorMark1, newColorMark2.
		mc.equipRods = oldMarks.Concat (newMarks).ToArray ();
		for (int i = 1; i <= 2; i++) {
			int n = i;
			// For n = 1 and 2, rods cost 500 and 1000 with CountRod 2 and 3, old colours cost 100
			// and 200 with 4 and 5, and new colours cost 300 and 600 with 6 and 7.
			BuyRod rod = ShopRod ("rod", n, 500 * n, n + 1, shop, mc, rodMarks);
			rod.isRod = true;
			rod.typeRod = n;
			// ShopRod adds the Button with no listener, and the click is wired here with n
			// captured.
			rod.GetComponent<Button> ().onClick.AddListener (() => rod.BtnBuyRod (n));
			BuyRod oldColor = ShopRod ("oldColor", n, 100 * n, n + 3, shop, mc, oldMarks);
			oldColor.isOldColor = true;
			oldColor.GetComponent<Button> ().onClick.AddListener (() => oldColor.BtnBuyOldColor (n));
			BuyRod newColor = ShopRod ("newColor", n, 300 * n, n + 5, shop, mc, newMarks);
			newColor.isNewColor = true;
			newColor.GetComponent<Button> ().onClick.AddListener (() => newColor.BtnBuyNewColor (n));
		}
		GameObject[] floatMarks = Marks ("floatMark", shop);
		for (int i = 1; i <= 2; i++) {
			int n = i;
			BuyFloat buyFloat = Add<BuyFloat> ("float" + n, shop);
			buyFloat.indefin = n;
			// Float 1 costs 0 and float 2 costs 300, and both price labels start hidden.
			buyFloat.cost = 300 * (n - 1);
			buyFloat.menuCntrl = mc;
			buyFloat.priceObject = Label ("floatPrice" + n, shop, buyFloat.cost.ToString (), false);
			buyFloat.Equip = floatMarks [n - 1];
			buyFloat.equips = floatMarks;
			buyFloat.gameObject.AddComponent<Button> ().onClick.AddListener (() => buyFloat.ButtonBuyFloat (n));
		}
		BuyCoil coil = Add<BuyCoil> ("coil", shop);
		coil.cost = 100;
		coil.menuCntrl = mc;
		Label ("coilPrice", shop, "100");
		coil.gameObject.AddComponent<Button> ().onClick.AddListener (() => coil.ButtonBuyCoil (1));
		mc.coils = new[] { coil.gameObject };

		mc.windowLoading = Window ("loading");
		Label ("loadingText", mc.windowLoading, "LOADING...");

		ShowHide showHide = Add<ShowHide> ("ShowHide");
		showHide.menu = new[] { shop, window };
		Action back = () => {
			shop.SetActive (false);
			window.SetActive (false);
			main.SetActive (true);
		};
		// Back and home run the same action. Both are inactive root objects, so only their own
		// activeSelf decides whether a tap reaches them.
		showHide.btn1 = Btn ("back", null, back);
		showHide.btn2 = Btn ("home", null, back);
		showHide.btn1.SetActive (false);
		showHide.btn2.SetActive (false);
		Add<Resizer> ("Resizer").btn = new[] { missions, shopButton };

		Add<GBNHZinit> ("GBNHZinit");
		Add<GBNHZshow> ("GBNHZshow");
		Add<GBNHZCrosspromoShow> ("GBNHZCrosspromoShow");
		GameObject oneAudience = Obj ("OneAudience");
		oneAudience.AddComponent<OneAudienceUnity> ();
		// Both components sit on the one OneAudience object.
		oneAudience.AddComponent<OneAudienceStart> ();
	}

	static void Game ()
	{
		GameController gc = Add<GameController> ("GameController");
		gc.Locations = new[] { Label ("lake", null, "LAKE", false), Label ("river", null, "RIVER", false) };
		// rod1 to rod7 are the rod sprites, and float1 and float2 the float sprites.
		gc.FishingRods = Sprites ("rod", 7);
		gc.FishingRod = Add<SpriteRenderer> ("fishingRod").gameObject;
		gc.rodAnimator = gc.FishingRod.AddComponent<Animator> ();
		gc.FishingFloats = Sprites ("float", 2);
		gc.Float = Add<SpriteRenderer> ("float").gameObject;
		gc.txtMoney = Add<Text> ("money");
		gc.FishCountText = Add<Text> ("mission");
		gc.barAmount = Bar ("reelBar");
		gc.barTenion = Bar ("tensionBar");

		gc.GUIForRod = new GameObject[3];
		gc.btnTapSizeFish = new GameObject[3];
		gc.BobbinHand = new GameObject[3];
		for (int t = 0; t < 3; t++) {
			GameObject gui = gc.GUIForRod [t] = Obj ("gui" + t, null, false);
			gc.btnTapSizeFish [t] = Btn ("cast", gui, gc.btnTap);
			// The three GUI sets use the same button names, so Player's lookup by name finds
			// whichever set is active. The reel click does nothing, and its holds entry maps
			// "hold" to btnTapRotate (index 0) and "let" to btnTapOff (index 1).
			holds [gc.BobbinHand [t] = Btn ("reel", gui, () => { })] = new Action[] { gc.btnTapRotate, gc.btnTapOff };
		}

		gc.BarSizeFishAll = Obj ("sizeBar");
		gc.barFishSize = Bar ("sizeFill", gc.BarSizeFishAll);
		// zone0 to zone4 are root objects, not children of the size bar.
		gc.sizeFishTransform = Enumerable.Range (0, 5).Select (i => Obj ("zone" + i).transform).ToArray ();
		// Each zone stands at the middle of its slice of the size bar's fill.
		float[] middles = { 0.075f, 0.31f, 0.58f, 0.75f, 0.92f };
		for (int i = 0; i < 5; i++) {
			// For example, zone2 stands at (0.58, 3).
			gc.sizeFishTransform [i].position = new Vector3 (middles [i], 3);
		}
		gc.sizeFishZone = Obj ("sizeZone", gc.BarSizeFishAll);
		gc.sizeFishZone.AddComponent<SpriteRenderer> ().sprite = new Sprite ("zone");
		gc.sizeFishArrow = Obj ("arrow", gc.BarSizeFishAll);
		gc.sizeFishArrow.AddComponent<ArrowTrigger> ();
		gc.sizeFishArrow.AddComponent<Collider2D> ();
		// Player's "trigger arrow Side" finds this collider by its tag and sends OnTriggerEnter2D
		// to the arrow's components, ArrowTrigger among them.
		Add<Collider2D> ("side", gc.BarSizeFishAll).gameObject.tag = "Side";
		gc.textBigSizeFish = Label ("bigFish", gc.BarSizeFishAll, "BIG FISH!", false);

		GameObject w = gc.fishingWindow = Window ("fishingWindow");
		gc.FishImage = Add<Image> ("fishImage", w);
		gc.FishText = Add<Text> ("fishText", w);
		Btn ("sell", w, gc.BtnSell);
		w = gc.windowFishOff = Window ("fishOffWindow");
		gc.FishOffImage = Add<Image> ("fishOffImage", w);
		gc.FishOffText = Add<Text> ("fishOffText", w);
		Btn ("again", w, gc.LevelRestart);
		w = gc.windowWin = Window ("winWindow");
		Label ("winText", w, "MISSION COMPLETE");
		Btn ("continue", w, gc.BtnWin);
		Btn ("toShop", w, gc.BtnShop);
		w = gc.windowLineBroken = Window ("lineBrokenWindow");
		Label ("lineBrokenText", w, "LINE BROKEN! BUY A LINE FOR 100");
		gc.lineBrokenMoneyText = Add<Text> ("lineBrokenMoney", w);
		Btn ("buyLine", w, gc.BuyFishinLine);
		Btn ("brokenShop", w, gc.BtnShop);
		w = gc.Tutorial = Window ("tutorial");
		Label ("tutorialText", w, "TAP CAST, THEN TAP AGAIN IN THE ZONE; HOLD THE REEL, BUT NOT TOO LONG");
		Btn ("endTutorial", w, gc.EndTutorial);
		GameObject pause = Window ("pauseWindow");
		// The pause button is a root object and stays reachable. It pauses first and then shows
		// the window, and play inside that window undoes both.
		Btn ("pause", null, () => {
			gc.SetPause ();
			pause.SetActive (true);
		});
		Btn ("play", pause, () => {
			gc.SetPlay ();
			pause.SetActive (false);
		});
		Btn ("restart", pause, gc.LevelRestart);
		Btn ("menu", pause, gc.ExitInMenu);
		Btn ("resetAll", pause, gc.AllRestart);

		foreach (string sound in new[] { "sndWin", "sndFishUp", "sndSplash", "sndBobbin", "sndLineBroken" }) {
			// Each sound gets its own root object named after it, and Play makes no sound.
			Add<AudioSource> (sound);
		}
		FishSetup fish = Add<FishSetup> ("FishSetup");
		fish.imagesFish = Sprites ("fish", 10);
		fish.cost = new[] { 10, 15, 20, 25, 50, 60, 70, 80, 150, 200 };
		fish.weight = new[] { 0.5f, 0.7f, 0.9f, 1.2f, 2.5f, 3f, 3.5f, 4f, 8f, 10f };
		// Parallel arrays of ten, where index i describes fish i + 1: fish1 costs 10, weighs 0.5
		// and has size 1, and fish10 costs 200, weighs 10 and has size 3. All four arrays must
		// keep the same length.
		fish.size = new[] { 1, 1, 1, 1, 2, 2, 2, 2, 3, 3 };
		// MissionController writes to the same Text as gc.FishCountText, the "mission" label.
		Add<MissionController> ("MissionController").textMission = gc.FishCountText;
		Add<GBNHZshow> ("GBNHZshow");

		Camera camera = Add<Camera> ("Main Camera");
		// The tag lets Camera.main find this camera.
		camera.gameObject.tag = "MainCamera";
		camera.gameObject.AddComponent<ButtonBobbin> ();
		BoxCollider bobbin = Add<BoxCollider> ("bobbin", camera.gameObject);
		bobbin.transform.position = new Vector3 (6, -3);
		// Although it is a child of the camera, the box uses this position as it stands. With the
		// camera at the origin, size 5 and a 1280x720 screen, "touch 1072 144" maps to (6, -3),
		// the box's middle, so a Physics.Raycast of that ray hits it.
		bobbin.size = new Vector3 (2, 2, 1);
	}
}
