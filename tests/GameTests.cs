/*
 * Plays fishing rounds and checks the game state after each step. Round stores the tutorial flag
 * and enters the first location. Bite and Land read GameController.Instance, so they need Round to
 * have run first. Bite casts twice and steps frames until a bite, then Land switches between reel
 * commands until the catch window shows. WaitFor moves time forward one sixtieth of a second per
 * step, up to a frame cap, and fails the test if the condition never holds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests : PlayTest
{
	// The game scene from the menu, past the tutorial.
	static GameController Round ()
	{
		// Setting tutor first skips the tutorial, which would otherwise show and pause the round
		// with timeScale 0.
		PlayerPrefs.SetInt ("tutor", 1);
		Player.Start ();
		Play ("location1");
		return GameController.Instance;
	}

	static void WaitFor (System.Func<bool> done, int frames)
	{
		// The condition is checked before each step, so one that already holds costs no time. 600
		// frames is ten seconds of play time.
		for (int i = 0; i < frames && !done (); i++) {
			Player.Wait (1f / 60);
		}
		Assert.True (done ());
	}

	static GameController Bite ()
	{
		GameController gc = GameController.Instance;
		// The first cast starts the size bar and the second stops it. The two-second wait lets the
		// float land before the test waits for the bite.
		Play ("cast", "cast", "wait 2");
		WaitFor (() => gc.isBite, 600);
		return gc;
	}

	// Holds the reel while the gauge is low and lets it go before the tension rises.
	static void Land (GameController gc)
	{
		// count is checked before every command, so the reel is held below 400 and let go at 400
		// or more. The 20000-step cap turns an endless loop into a failed assert.
		for (int i = 0; i < 20000 && !Shown ("fishingWindow"); i++) {
			Play (gc.count < 400 ? "hold reel" : "let reel");
		}
		Assert.True (Shown ("fishingWindow"));
	}

	[Fact]
	public void TutorialPausesTheFirstRunOnly ()
	{
		Player.Start ();
		Play ("location1", "wait 1");
		Assert.True (Shown ("tutorial"));
		Assert.Equal (0f, Time.timeScale);
		Play ("endTutorial");
		Assert.Equal (1f, Time.timeScale);
		Play ("pause", "restart");
		Assert.False (Shown ("tutorial"));
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void CastStartsAndStopsTheSizeBarThenTheFloatLandsAndTheFishBites ()
	{
		GameController gc = Round ();
		Play ("cast", "wait 0.5");
		Assert.True (gc.barFishSize.fillAmount > 0);
		Play ("cast");
		Assert.False (Shown ("cast"));
		Play ("wait 1.9");
		Assert.Null (GameObject.Find ("float").GetComponent<SpriteRenderer> ().sprite);
		Play ("wait 0.1");
		Assert.Equal ("float1", GameObject.Find ("float").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.False (Shown ("sizeBar"));
		// Stopping 0.1 short of randomTimeFishing and then waiting 0.2 more pins the bite to that
		// window, neither early nor late.
		Player.Wait (gc.randomTimeFishing - 0.1f);
		Assert.False (gc.isBite);
		Assert.Equal (0f, gc.barAmount.fillAmount);
		Play ("wait 0.2");
		Assert.True (gc.isBite);
		Assert.True (gc.barAmount.fillAmount > 0);
	}

	[Fact]
	public void ReelingLandsTheFishAndTheCatchWindowShowsIt ()
	{
		GameController gc = Round ();
		Land (Bite ());
		Assert.True (gc.distanceToFish <= 20);
		int fish = gc.fishCount;
		FishSetup setup = FishSetup.Instance;
		// fishCount indexes FishSetup's arrays from zero, while sprite names count from one, so
		// fishCount 0 pairs with sprite fish1.
		Assert.Equal ("fish" + (fish + 1), gc.FishImage.sprite.name);
		Assert.Equal ("WEIGHT        " + setup.weight [fish] + "kg\n COST         " + setup.cost [fish], Text ("fishText"));
		Assert.Equal (gc.sizeFish, setup.size [fish]);
	}

	[Fact]
	public void SellingPaysCountsAndReloadsThenTheLastCatchWins ()
	{
		// Level 11 sets a two-catch mission, so the first sale counts 1 of 2 and the second wins.
		// Starting money of 5 makes the payout show as 5 + cost.
		PlayerPrefs.SetInt ("currentLevel", 11);
		PlayerPrefs.SetInt ("money", 5);
		GameController gc = Round ();
		Land (Bite ());
		int cost = FishSetup.Instance.cost [gc.fishCount];
		Play ("sell");
		Assert.Equal (5 + cost, PlayerPrefs.GetInt ("money", 0));
		Assert.Equal (1, PlayerPrefs.GetInt ("countFish", 0));
		// Selling reloads the scene, so a new controller replaces the old one.
		Assert.NotSame (gc, GameController.Instance);
		Assert.Equal ("CATCH TWO FISH (1 / 2)", Text ("mission"));
		Assert.Equal ((5 + cost).ToString (), Text ("money"));

		Land (Bite ());
		Play ("sell");
		Assert.True (Shown ("winWindow"));
		Assert.Contains ("Flurry event: User Win", log.ToString ());
		Assert.Equal (12, PlayerPrefs.GetInt ("currentLevel", 0));

		// After a win, continue keeps the raised level 12 and starts the count shown again at 0 /
		// 2.
		Play ("continue");
		Assert.False (Shown ("winWindow"));
		Assert.Equal ("CATCH TWO FISH (0 / 2)", Text ("mission"));
		Assert.Equal (12, MissionController.Instance.numMission);
	}

	[Fact]
	public void TheFishSwimsOffAndEverySecondLossShowsAnAd ()
	{
		GameController gc = Round ();
		Bite ();
		WaitFor (() => Shown ("fishOffWindow"), 600);
		Assert.True (gc.distanceToFish >= 150);
		Assert.Equal ("fish" + (gc.fishCount + 1), gc.FishOffImage.sprite.name);
		// The first loss logs no ad; the second logs one, and countLose reaches 2.
		Assert.DoesNotContain ("Show ADS", log.ToString ());

		Play ("again");
		Bite ();
		WaitFor (() => Shown ("fishOffWindow"), 600);
		Assert.Contains ("Show ADS", log.ToString ());
		Assert.Equal (2, PlayerPrefs.GetInt ("countLose", 0));
	}

	[Fact]
	public void HoldingTooLongBreaksTheLineAndALineIsBought ()
	{
		// The break window shows the 130 held. Buying a line then leaves 30, so the line costs 100
		// here.
		PlayerPrefs.SetInt ("money", 130);
		GameController gc = Round ();
		Bite ();
		for (int i = 0; i < 2000 && !Shown ("lineBrokenWindow"); i++) {
			Play ("hold reel");
		}
		Assert.True (Shown ("lineBrokenWindow"));
		Assert.Equal ("130", Text ("lineBrokenMoney"));
		Assert.Equal (0, PlayerPrefs.GetInt ("isHaveLines", 1));

		// isHaveLines stays 0 across the restart, so the broken-line window comes back and the
		// cast button stays hidden until a line is bought.
		Play ("pause", "restart");
		Assert.True (Shown ("lineBrokenWindow"));
		Assert.False (Shown ("cast"));
		Play ("buyLine");
		Assert.Equal (30, PlayerPrefs.GetInt ("money", 0));
		Assert.False (Shown ("lineBrokenWindow"));
		Assert.True (Shown ("cast"));
	}

	[Fact]
	public void WinWindowShopAndTheGameButtons ()
	{
		GameController gc = Round ();
		Land (Bite ());
		Play ("sell", "toShop");
		Assert.Equal (0, SceneManager.loadedSceneIndex);
		Assert.True (Shown ("shopWindow"));

		Play ("back", "location1", "pause");
		Assert.Equal (0f, Time.timeScale);
		Play ("play");
		Assert.Equal (1f, Time.timeScale);
		Play ("pause", "menu");
		Assert.Equal (0, SceneManager.loadedSceneIndex);
		Play ("location1", "pause", "resetAll");
		Assert.Equal (0, SceneManager.loadedSceneIndex);
		Assert.False (PlayerPrefs.HasKey ("tutor"));
	}

	[Fact]
	public void BobbinTouchCastsAndTheArrowFlipsOnTheSide ()
	{
		GameController gc = Round ();
		// A touch at 100,600 leaves isStart false, while one at 1070,150 sets it, so where the
		// touch lands decides whether the cast starts.
		Play ("touch 100 600");
		Assert.False (gc.isStart);
		Play ("touch 1070 150");
		Assert.True (gc.isStart);

		// Each trigger on the arrow flips isSide.
		Play ("trigger arrow Side");
		Assert.True (gc.isSide);
		Play ("trigger arrow Side");
		Assert.False (gc.isSide);
	}

	[Theory]
	[InlineData (10, 1, "CATCH A FISH")]
	[InlineData (20, 2, "CATCH TWO FISH")]
	[InlineData (30, 3, "CATCH THREE FISH")]
	public void MissionsNeedOneTwoOrThreeCatches (int mission, int needed, string text)
	{
		// With needed - 1 catches, UpdateMission keeps the level. With needed catches it raises
		// the level by one and clears countFish. For example, mission 20 stays at 20 with 1 of 2
		// and moves to 21 with 2 of 2.
		PlayerPrefs.SetInt ("currentLevel", mission);
		PlayerPrefs.SetInt ("countFish", needed - 1);
		Round ();
		Assert.Equal (text + " (" + (needed - 1) + " / " + needed + ")", Text ("mission"));
		MissionController.Instance.UpdateMission ();
		Assert.Equal (mission, PlayerPrefs.GetInt ("currentLevel", 0));

		PlayerPrefs.SetInt ("countFish", needed);
		Play ("pause", "restart");
		MissionController.Instance.UpdateMission ();
		Assert.Equal (mission + 1, PlayerPrefs.GetInt ("currentLevel", 0));
		Assert.Equal (0, PlayerPrefs.GetInt ("countFish", 1));
	}

	[Theory]
	[InlineData (true, 60)]
	[InlineData (false, 1)]
	public void StoppingTheSizeBarInTheZoneRaisesTheRollsFloor (bool inZone, int floor)
	{
		PlayerPrefs.SetInt ("TypeRod", 2);
		GameController gc = Round ();
		float[] middles = { 0.075f, 0.31f, 0.58f, 0.75f, 0.92f };
		// The in-zone target is the middles entry picked by randomTransform. The out-of-zone
		// target is 0.01 past 0.45 when randomTransform is 2, and past 0.5 otherwise.
		float target = inZone ? middles [gc.randomTransform] : (gc.randomTransform == 2 ? 0.45f : 0.5f) + 0.01f;
		Play ("cast");
		// The bar is stopped once fishSizeAmount comes within 0.006 of the target, checked each
		// frame for up to 200 frames.
		WaitFor (() => System.Math.Abs (gc.fishSizeAmount - target) < 0.006f, 200);
		Play ("cast");
		Assert.Equal (inZone, Shown ("bigFish"));
		// Stopping in the zone shows bigFish and raises minRandomSizeFish to 60, so randomSizeFish
		// falls in 60 to 99. Outside the zone the floor stays 1.
		Assert.Equal (floor, gc.minRandomSizeFish);
		Assert.InRange (gc.randomSizeFish, floor, 99);
	}
}
