using System.IO;
using System.Xml;
using Adman;
using UnityEngine;
using Xunit;

public class AdsTests : PlayTest
{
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
	}

	[Fact]
	public void DocumentWithoutTheTagsGivesNoAd ()
	{
		XmlDocument doc = new XmlDocument ();
		doc.LoadXml ("<VAST version=\"2.0\"><Ad id=\"1\"/></VAST>");
		Assert.Null (Parse (doc));
	}

	[Fact]
	public void UserIdFallsBackToTheDeviceId ()
	{
		Assert.Equal (SystemInfo.deviceUniqueIdentifier, UserIdResolver.resolve ().AsId ());
	}
}
