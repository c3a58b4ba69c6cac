/*
 * Checks ad parsing, ad start-up and how an interstitial affects the game, using the PlayTest
 * setup. Parse fills an XmlAdData from the document and then builds an AdmanData from it. The
 * start-up and interstitial tests run the menu with Player and Play, then read what the code wrote
 * to the captured console log.
 */
using System.IO;
using System.Xml;
using Adman;
using UnityEngine;
using Xunit;

public class AdsTests : PlayTest
{
	/// <summary>
	/// Both calls are needed. ForElementInXml only collects elements into data, and ParseXmlAdData
	/// builds the result, which comes back null when the expected tags are missing.
	/// </summary>
	static AdmanData Parse (XmlDocument doc)
	{
		XmlAdData data = new XmlAdData ();
		VastXml.ForElementInXml (doc, data);
		return VastXml.ParseXmlAdData (data);
	}

	[Fact]
	public void VastDocumentGivesTheAd ()
	{
		XmlDocument doc = new XmlDocument ();
		doc.Load ("vast.xml");
		AdmanData ad = Parse (doc);

		Assert.Equal ("42", ad.id);
		Assert.Equal ("http://ads.example/ad.mp3", ad.sound.url);
		Assert.Equal (30.5f, ad.sound.duration);
		Assert.Equal ("http://ads.example/large.png", ad.banner.url);
		Assert.Equal ((320, 480), (ad.banner.width, ad.banner.height));
		Assert.Equal ("http://ads.example/shop", ad.clickUrl);
		Assert.Equal (new[] { "http://ads.example/start" }, ad.stats.Events ["start"]);
		Assert.Equal (new[] { "http://ads.example/complete" }, ad.stats.Events ["complete"]);
		Assert.Equal (new[] { "http://ads.example/impression" }, ad.stats.Events ["impression"]);
		Assert.Equal (new[] { "http://ads.example/clicked" }, ad.stats.Events [AdmanStat.Click]);
		Assert.True (ad.settings.skippable);
		Assert.Equal (5.0, ad.settings.skipTime);
		Assert.Equal ("Buy now", ad.buyText);
		Assert.Equal ("http://ads.example/ad.mp3", VastXml.GetXmlCData ("<![CDATA[http://ads.example/ad.mp3]]>"));
	}

	[Fact]
	public void DocumentWithoutTheTagsGivesNoAd ()
	{
		XmlDocument doc = new XmlDocument ();
		doc.LoadXml ("<VAST version=\"2.0\"><Ad id=\"1\"/></VAST>");
		Assert.Null (Parse (doc));
	}

	[Fact]
	public void MenuStartsTheAdSdkOneAudienceAndTheCrosspromo ()
	{
		Player.Start ();
		Assert.Contains ("Heyzap started for", log.ToString ());
		Assert.DoesNotContain ("test suite", log.ToString ());
		Assert.Contains ("OneAudienceUnityManager.init(Your-App-KEY)", log.ToString ());
		Assert.DoesNotContain ("crosspromo: show", log.ToString ());
		// The crosspromo line shows up only after a second of play, so it is checked absent before
		// the wait and present after it.
		Play ("wait 1");
		Assert.Contains ("interstitial crosspromo: show", log.ToString ());
		Assert.False (Shown ("GBNHZCrosspromoShow"));

		new GameObject ("GBNHZinit").AddComponent<GBNHZinit> ().testAds = true;
		Play ("wait 0.1");
		Assert.Contains ("mediation test suite shown", log.ToString ());
	}

	// Notes the time scale and volume when the ad reports that it closes.
	class Spy : StringWriter
	{
		public string whileShown;

		public override void WriteLine (string value)
		{
			// Only lines ending in ": hide" take a sample, so whileShown keeps the state at the
			// latest close as timeScale/volume, for example "0/0".
			if (value.EndsWith (": hide")) {
				whileShown = Time.timeScale + "/" + AudioListener.volume;
			}
			base.WriteLine (value);
		}
	}

	[Fact]
	public void InterstitialPausesAndMutesWhileItShows ()
	{
		PlayerPrefs.SetInt ("tutor", 1);
		Player.Start ();
		Play ("location1");
		Spy spy = new Spy ();
		// From here on, console output goes to the Spy instead of the inherited log.
		System.Console.SetOut (spy);
		GBNHZshow.Instance.ShowNow ();
		Assert.Equal ("0/0", spy.whileShown);
		Assert.Equal ((1f, 1f), (Time.timeScale, AudioListener.volume));

		Play ("pause");
		GBNHZshow.Instance.ShowNow ();
		Assert.Equal ("0/0", spy.whileShown);
		// If the game was paused before the ad, timeScale stays 0 after it closes while volume
		// goes back to 1.
		Assert.Equal ((0f, 1f), (Time.timeScale, AudioListener.volume));
	}

	[Fact]
	public void UserIdFallsBackToTheDeviceId ()
	{
		Assert.Equal (SystemInfo.deviceUniqueIdentifier, UserIdResolver.resolve ().AsId ());
	}
}
