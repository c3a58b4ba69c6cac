/*
 * Temporary rewarded-ad loader. Awake fetches an incentivized ad, and Update shows it as soon as
 * it is available from 1.5 seconds on, or gives up after loadtime. Either way it ends loading on
 * the button's GBNHZbtnReward and destroys itself. The listener pauses the game during the ad and
 * grants the reward when the ad hides.
 */
using UnityEngine;

public class GBNHZshowReward : MonoBehaviour
{
	public GameObject btn;
	public int rewardType;

	private bool isPause;

	private float loadtime = 3.5f;

	private float t;

	private bool showOnEnable = true;

	private float updatetime = 10000f;

	void Awake ()
	{	


		loadtime = 3.5f;
		updatetime = 10000f;
		ShowReward ();
	}

	void GetReward ()
	{
		// Type 0 adds 100 money and saves it; other types add nothing.
		if (rewardType == 0) {
			MenuController.Instance.money += 100;
			PlayerPrefs.SetInt ("money", MenuController.Instance.money);
		} else if (rewardType == 1) {
		}

	}


	private void Start ()
	{

		Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
		
			if (adState.Equals ("show")) {
			
				PauseOn ();
			} 
			if (adState.Equals ("hide")) {
			
				PauseOff ();
				GetReward ();
			} 
			if (adState.Equals ("click")) {
			} 
			if (adState.Equals ("failed")) {
			} 
			if (adState.Equals ("available")) {
			
			} 
			if (adState.Equals ("fetch_failed")) {			
			
			} 
			if (adState.Equals ("audio_starting")) {
			} 
			if (adState.Equals ("audio_finished")) {
			} 
		};

		Heyzap.HZIncentivizedAd.SetDisplayListener (listener);


	}

	void PauseOn ()
	{

		if (Time.timeScale == 0) {
			isPause = true;
		}
		Time.timeScale = 0f;
		AudioListener.volume = 0f;

	}

	void PauseOff ()
	{
		Time.timeScale = 1f;

		if (isPause == true) {
			Time.timeScale = 0f;
			isPause = false;
		}
		AudioListener.volume = 1f;
	}

	public void ShowReward ()
	{
		t = loadtime;
		Heyzap.HZIncentivizedAd.Fetch ();

	}

	// Update is called once per frame
	void Update ()
	{
		t -= Time.unscaledDeltaTime;
		// With loadtime 3.5, availability is first checked 1.5 seconds after the fetch, once t
		// drops below 2.
		if (t < 2) {
		

			if (t < 0) {
				btn.GetComponent<GBNHZbtnReward> ().EndLoading ();
				Destroy (gameObject);
			}

			if (Heyzap.HZIncentivizedAd.IsAvailable ()) {
				t = updatetime;
				Heyzap.HZIncentivizedAd.Show ();
				
				btn.GetComponent<GBNHZbtnReward> ().EndLoading ();
				Destroy (gameObject);
			}
		}


	}

}
