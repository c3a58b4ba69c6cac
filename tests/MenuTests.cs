/*
 * Drives the menu with Player commands and checks money, purchases, missions, ads and layout. It
 * reads UI text, shown objects, the loaded scene index and PlayerPrefs. Each test stores values
 * such as money, isStart or isHaveLines before Player.Start, because the menu reads them when it
 * starts. Play needs every command to go through, so refused taps are checked through the message
 * Player.Do returns. The last theory compares the whole PlayerPrefs file before and after a
 * purchase.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : PlayTest
{
	[Fact]
	public void StartShowsTheMoneyAndGrantsALineOrOpensTheShop ()
	{
		// With money stored and no isHaveLines key, starting grants a line, so isHaveLines reads
		// 1.
		PlayerPrefs.SetInt ("money", 250);
		Player.Start ();
		Assert.Equal ("250", Text ("money"));
		Assert.Equal (1, PlayerPrefs.GetInt ("isHaveLines", 0));

		// As the game's shop button leaves it.
		PlayerPrefs.SetInt ("isStart", 1);
		PlayerPrefs.SetInt ("isHaveLines", 0);
		// With isStart set and no line, starting opens the shop, deletes isStart and grants no
		// line.
		Player.Start ();
		Assert.True (Shown ("shopWindow"));
		Assert.False (PlayerPrefs.HasKey ("isStart"));
		Assert.Equal (0, PlayerPrefs.GetInt ("isHaveLines", 0));
	}

	[Fact]
	public void BuyingTheSecondLocation ()
	{
		PlayerPrefs.SetInt ("money", 1200);
		Player.Start ();
		Assert.NotNull (Player.Do ("location2"));
		// 1200 leaves 200, so the location costs 1000. numLocation 1 records the purchase, and the
		// price is hidden.
		Play ("buyLocation");
		Assert.Equal ("200", Text ("money"));
		Assert.Equal (200, PlayerPrefs.GetInt ("money", 0));
		Assert.Equal (1, PlayerPrefs.GetInt ("numLocation", 0));
		Assert.False (Shown ("locationCost"));
		Play ("location2");
		Assert.Equal (1, SceneManager.loadedSceneIndex);
		Assert.True (Shown ("river"));
	}

	[Fact]
	public void ChoosingALocationLoadsTheGameUnlessAnAdIsPending ()
	{
		Player.Start ();
		Play ("location1");
		Assert.Equal (1, SceneManager.loadedSceneIndex);

		PlayerPrefs.SetInt ("money", 1000);
		// With adsCounter at 2, buying the location leaves an ad pending. Choosing it then stays
		// in scene 0 and shows LOADING... instead of loading scene 1.
		PlayerPrefs.SetInt ("adsCounter", 2);
		Player.Start ();
		Play ("buyLocation", "location1");
		Assert.Equal (0, SceneManager.loadedSceneIndex);
		Assert.Equal ("LOADING...", Text ("chooseLocation"));
	}

	[Fact]
	public void MissionsUnlockUpToTheHighestAndOpenTheShop ()
	{
		PlayerPrefs.SetInt ("currentLevel", 3);
		Player.Start ();
		Play ("missions");
		Play ("mission3");
		Assert.Equal (3, PlayerPrefs.GetInt ("currentLevel", 1));
		Assert.True (Shown ("shopWindow"));
		Play ("back", "missions");
		// Missions above currentLevel refuse taps, which Player.Do reports instead of Play
		// failing.
		Assert.Equal ("can't tap mission4", Player.Do ("mission4"));

		// As the win of the last mission, 30, leaves it.
		PlayerPrefs.SetInt ("currentLevel", 31);
		// Level 31 is one past the last mission, and the menu must still open and let mission30 be
		// tapped.
		Player.Start ();
		Play ("missions", "mission30");
	}

	[Fact]
	public void BuyingARodThenSelectingAnother ()
	{
		PlayerPrefs.SetInt ("money", 1500);
		Player.Start ();
		// 1500 leaves 500, so rod2 costs 1000. Buying it marks it, sets TypeRod to 2 and CountRod
		// to 3.
		Play ("shop", "rod2");
		Assert.Equal ("500", Text ("shopMoney"));
		Assert.Equal (500, PlayerPrefs.GetInt ("money", 0));
		Assert.True (PlayerPrefs.HasKey ("Rod2"));
		Assert.True (Shown ("rodMark2"));
		Assert.Equal ((3, 2), (PlayerPrefs.GetInt ("CountRod", 0), PlayerPrefs.GetInt ("TypeRod", 0)));

		// rod1 takes the remaining 500, leaving 0. The next rod2 tap only selects the rod already
		// owned and hides rod1's mark.
		Play ("rod1", "rod2");
		Assert.Equal ("0", Text ("shopMoney"));
		Assert.Equal (2, PlayerPrefs.GetInt ("TypeRod", 0));
		Assert.False (Shown ("rodMark1"));
		Play ("back", "shop");
		Assert.False (Shown ("rodPrice2"));
	}

	[Fact]
	public void RodColours ()
	{
		PlayerPrefs.SetInt ("money", 2000);
		Player.Start ();
		// 2000 leaves 1800, so oldColor2 costs 200. It sets OldColorCurrent to 2 and CountRod to
		// 5.
		Play ("shop", "oldColor2");
		Assert.Equal ("1800", Text ("shopMoney"));
		Assert.Equal ((2, 5), (PlayerPrefs.GetInt ("OldColorCurrent", 0), PlayerPrefs.GetInt ("CountRod", 0)));
		Assert.True (Shown ("oldColorMark2"));

		// newColor1 is refused before rod1 is owned. After that, rod1 at 500 and newColor1
		// together take 800, so newColor1 costs 300.
		Play ("newColor1");
		Assert.False (PlayerPrefs.HasKey ("NewColor1"));
		Assert.Equal ("1800", Text ("shopMoney"));

		Play ("rod1", "newColor1");
		Assert.Equal ("1000", Text ("shopMoney"));
		Assert.Equal (6, PlayerPrefs.GetInt ("CountRod", 0));
		Assert.True (Shown ("newColorMark1"));
		Assert.False (Shown ("oldColorMark2"));
	}

	[Fact]
	public void FloatsAreBoughtAndSelectedAndShownInTheGame ()
	{
		PlayerPrefs.SetInt ("money", 300);
		PlayerPrefs.SetInt ("tutor", 1);
		Player.Start ();
		// float2 takes all 300. After that purchase and selecting float1, adsCounter reads 1.
		Play ("shop", "float2");
		Assert.Equal ("0", Text ("shopMoney"));
		Assert.Equal (2, PlayerPrefs.GetInt ("FloatCurrent", 0));
		Play ("float1");
		Assert.Equal (1, PlayerPrefs.GetInt ("FloatCurrent", 0));
		Assert.Equal (1, PlayerPrefs.GetInt ("adsCounter", 0));
		Assert.False (Shown ("floatMark2"));
		// The selected float is the sprite the game shows once the cast lands.
		Play ("float2", "back", "location1", "cast", "cast", "wait 2");
		Assert.Equal ("float2", GameObject.Find ("float").GetComponent<SpriteRenderer> ().sprite.name);
	}

	[Fact]
	public void BuyingTheCoilDisablesTheCoilButtons ()
	{
		PlayerPrefs.SetInt ("money", 150);
		// isStart makes the menu open the shop at start, where coil can be tapped. 150 leaves 50,
		// so the coil costs 100; it grants the line and then disables its button.
		PlayerPrefs.SetInt ("isStart", 1);
		Player.Start ();
		Play ("coil");
		Assert.Equal (50, PlayerPrefs.GetInt ("money", 0));
		Assert.Equal (1, PlayerPrefs.GetInt ("isHaveLines", 0));
		Assert.False (GameObject.Find ("coil").GetComponent<Button> ().interactable);
	}

	[Fact]
	public void EveryThirdPurchaseShowsAnAdLater ()
	{
		PlayerPrefs.SetInt ("money", 900);
		Player.Start ();
		// The ad follows the third purchase, float2, after more than 3 and at most 3.5 seconds.
		Play ("shop", "rod1", "oldColor1", "wait 3");
		Assert.DoesNotContain ("Show ADS", log.ToString ());
		Play ("float2");
		Play ("wait 3");
		Assert.DoesNotContain ("Show ADS", log.ToString ());
		Play ("wait 0.5");
		Assert.Contains ("Show ADS", log.ToString ());
		Assert.Contains ("interstitial default: show", log.ToString ());
	}

	[Fact]
	public void RewardedAdPaysAHundredCoins ()
	{
		Player.Start ();
		// While the rewarded ad runs, the button refuses taps. After two seconds it pays 100 and
		// the button takes taps again.
		Play ("reward");
		Assert.Equal ("can't tap reward", Player.Do ("reward"));
		Play ("wait 2");
		Assert.Equal ("100", Text ("money"));
		Assert.Equal (100, PlayerPrefs.GetInt ("money", 0));
		Play ("reward");
	}

	[Fact]
	public void ShowHideResizerAndYouTube ()
	{
		Player.Start ();
		Assert.False (Shown ("back") || Shown ("home"));
		Play ("shop");
		Assert.True (Shown ("back") && Shown ("home"));
		Play ("back");
		Assert.False (Shown ("back") || Shown ("home"));

		Transform missions = GameObject.Find ("missions").transform;
		// missions sits at x -4 at width 1280 and at -3 once key U applies width 960. Setting the
		// width back does not move it until the next resize.
		Assert.Equal (-4f, missions.position.x, 3);
		UnityEngine.Screen.width = 960;
		Play ("key U");
		UnityEngine.Screen.width = 1280;
		Assert.Equal (-3f, missions.position.x, 3);

		Play ("youtube");
		Assert.Contains ("OpenURL https://www.youtube.com/channel/", log.ToString ());
	}

	[Theory]
	[InlineData ("rod1")]
	[InlineData ("oldColor1")]
	[InlineData ("newColor1")]
	[InlineData ("float2")]
	[InlineData ("coil")]
	[InlineData ("buyLocation")]
	public void TooLittleMoneyChangesAndSavesNothing (string item)
	{
		// 50 is below each price seen in these tests. isStart opens the shop at start, so
		// buyLocation first needs back to reach the menu.
		PlayerPrefs.SetInt ("money", 50);
		PlayerPrefs.SetInt ("haveNewRod", 1);
		PlayerPrefs.SetInt ("isStart", 1);
		PlayerPrefs.SetInt ("isHaveLines", 0);
		Player.Start ();
		if (item == "buyLocation") {
			Play ("back");
		}
		// Matching the PlayerPrefs file text shows nothing was saved, and MenuController still
		// holds 50.
		string saved = File.ReadAllText (PlayerPrefs.path);
		Play (item);
		Assert.Equal (saved, File.ReadAllText (PlayerPrefs.path));
		Assert.Equal (50, MenuController.Instance.money);
	}
}
