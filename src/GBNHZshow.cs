/*
 * Interstitial controller as a singleton that is found or created on first use. Awake registers a
 * Heyzap display listener that pauses time and sound while an ad shows and writes ad states to a
 * "GBNHZConsole" text if one exists. Update counts down and shows an available ad each time the
 * timer runs out, then restarts from updatetime.
 */
using UnityEngine;
using UnityEngine.UI;

public class GBNHZshow : MonoBehaviour
{

	public float updatetime = 120f;

	public bool showOnEnable = false;

	private float t;

	private bool isPause;
	
	private static GBNHZshow instance;

	public static GBNHZshow Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<GBNHZshow> ();
				if (instance == null) { 
					GameObject container = new GameObject ("GBNHZshow");
					instance = container.AddComponent<GBNHZshow> ();
				}
			}
			return instance;
		}
	}

	void WriteToConsole (string txt)
	{
		if (GameObject.Find ("GBNHZConsole") != null) {
			GameObject.Find ("GBNHZConsole").GetComponent<Text> ().text = txt;
		}

	}

	public void SetVolume (float x)
	{
		AudioListener.volume = x;
	}

	public void SetTimeScale (float x)
	{
		Time.timeScale = x;
	}

	private void Awake ()
	{

		// Without showOnEnable, the first timed show waits 9999 seconds.
		t = (showOnEnable == true) ? updatetime : 9999f;

		Heyzap.HZInterstitialAd.AdDisplayListener listener = delegate(string adState, string adTag) {
			if (adState.Equals ("show")) {
			
				PauseOn ();
				WriteToConsole ("Ads Show");
			}
			if (adState.Equals ("hide")) {
				PauseOff ();
				WriteToConsole ("Ads Hide");
			}
			if (adState.Equals ("click")) {
			
			} // because the user has tapped on the creative.
			if (adState.Equals ("failed")) {
				WriteToConsole ("Ads Failed");
			}
			if (adState.Equals ("available")) {
				WriteToConsole ("Ads Available");
			}
			if (adState.Equals ("fetch_failed")) {
				WriteToConsole ("Ads Fetch Failed");
			}
			if (adState.Equals ("audio_starting")) {
			
			} //The ad is about to play audio. Mute any background music.
			if (adState.Equals ("audio_finished")) {
			
			} //The ad no longer has audio focus. Background music can resume.
		};

		Heyzap.HZInterstitialAd.SetDisplayListener (listener);
	}

	private void OnEnable ()
	{
		if (showOnEnable == true) {
			Show ();
		}
	}

	/// <summary>
	/// Remembers whether timeScale was already 0, so PauseOff can keep that pause instead of
	/// resuming.
	/// </summary>
	void PauseOn ()
	{
		if (Time.timeScale == 0) {
			isPause = true;
		}
		SetVolume (0f);
		SetTimeScale (0f);

	}

	/// <summary>
	/// Time returns to 1 unless PauseOn saw it at 0, in which case it stays 0; volume always
	/// returns to 1.
	/// </summary>
	void PauseOff ()
	{
		SetTimeScale (1f);

		if (isPause == true) {
			SetTimeScale (0f);
			isPause = false;
		}
		SetVolume (1f);
	}

	public void Show ()
	{
		Debug.Log ("Show ADS");
		if (Heyzap.HZInterstitialAd.IsAvailable ()) {
			Heyzap.HZInterstitialAd.Show ();
		}
	}

	public void ShowNow ()
	{
		Show ();
	}


	// Update is called once per frame
	void Update ()
	{
		// Unscaled time keeps the countdown running while timeScale is 0.
		t -= Time.unscaledDeltaTime;
		if (t < 0) {
			if (Heyzap.HZInterstitialAd.IsAvailable ()) {
				Heyzap.HZInterstitialAd.Show ();
			}
			t = updatetime;
		}
		
	}


}
