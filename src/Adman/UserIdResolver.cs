/*
 * Collects identifiers on Android through Unity's Java bridge and packs them into a logged UserId.
 * A failing bridge call leaves the remaining values at their defaults instead of aborting.
 */
using System;
using UnityEngine;

namespace Adman 
{
	public class UserIdResolver 
	{
        private static readonly string Tag = "UserIdResolver";
        public static UserId resolve()
		{
			string androidId = null;
			// Starts as Unity's own device identifier, so it remains if the advertising ID lookup
			// below never completes.
			string adId = SystemInfo.deviceUniqueIdentifier;
			string deviceId = null; 

			// All lookups share one try block, so an exception at any step skips the later ones;
			// if the telephony call throws, adId keeps its fallback.
			try
			{
				AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		        AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity");

				AndroidJavaObject cr = ajo.Call<AndroidJavaObject> ("getContentResolver");
				AndroidJavaClass secure = new AndroidJavaClass ("android.provider.Settings$Secure");
				androidId = secure.CallStatic<string> ("getString", cr, "android_id"); 

				AndroidJavaObject telephonyManager = ajo.Call<AndroidJavaObject> ("getSystemService", "phone");
				deviceId = telephonyManager.Call<string> ("getDeviceId");

				AndroidJavaClass playServicesUtil = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient");
				AndroidJavaObject playServicesInfo = playServicesUtil.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", ajo);
				adId = playServicesInfo.Call<string> ("getId").ToString ();

			} 
			catch (Exception e) 
			{
				Debug.Log (e);
			}
				
			// adId becomes advertisingId, deviceId stays deviceId and androidId becomes
			// deviceOsId.
			UserId ret = new UserId (adId, deviceId, androidId);
			Debug.Log(Tag + ": " + ret.ToString());

			return ret;
		}
	}
}
