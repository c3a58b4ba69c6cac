// Stand-in for the Heyzap ad SDK (namespace Heyzap), an ad service that is not here: the members
// that src/ calls, over a plain ad network. An interstitial is available once HeyzapAds.Start has
// run or its tag was fetched; an incentivized ad is available after Fetch and used up by Show. Show
// of an available ad tells the listener "show" and then "hide" (the ad closes at once), of none
// "failed"; Fetch tells it "available". Each step is written to the log.
using System.Collections.Generic;
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;
		internal static bool started;

		public static void Start (string publisherId, int flags)
		{
			started = true;
			Debug.Log ("Heyzap started for " + publisherId);
		}

		public static void ShowMediationTestSuite ()
		{
			Debug.Log ("Heyzap mediation test suite shown");
		}
	}

	public class HZShowOptions
	{
		public string Tag = "default";
	}

	public static class HZInterstitialAd
	{
		public delegate void AdDisplayListener (string adState, string adTag);

		static AdDisplayListener listener;
		static readonly HashSet<string> fetched = new HashSet<string> ();

		public static void SetDisplayListener (AdDisplayListener displayListener)
		{
			listener = displayListener;
		}

		static void Tell (string adState, string adTag)
		{
			Debug.Log ("Heyzap interstitial " + adTag + ": " + adState);
			if (listener != null) {
				listener (adState, adTag);
			}
		}

		public static bool IsAvailable ()
		{
			return HeyzapAds.started || fetched.Contains ("default");
		}

		public static void Fetch (string tag)
		{
			fetched.Add (tag);
			Tell ("available", tag);
		}

		public static void Show ()
		{
			ShowWithOptions (new HZShowOptions ());
		}

		public static void ShowWithOptions (HZShowOptions options)
		{
			if (HeyzapAds.started || fetched.Contains (options.Tag)) {
				Tell ("show", options.Tag);
				Tell ("hide", options.Tag);
			} else {
				Tell ("failed", options.Tag);
			}
		}
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener (string adState, string adTag);

		static AdDisplayListener listener;
		static bool available;

		public static void SetDisplayListener (AdDisplayListener displayListener)
		{
			listener = displayListener;
		}

		static void Tell (string adState)
		{
			Debug.Log ("Heyzap incentivized: " + adState);
			if (listener != null) {
				listener (adState, "default");
			}
		}

		public static void Fetch ()
		{
			available = true;
			Tell ("available");
		}

		public static bool IsAvailable ()
		{
			return available;
		}

		public static void Show ()
		{
			if (available) {
				available = false;
				Tell ("show");
				Tell ("hide");
			} else {
				Tell ("failed");
			}
		}
	}
}
