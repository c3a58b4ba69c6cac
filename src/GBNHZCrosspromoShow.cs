/*
 * After loadTimer seconds of unscaled time, shows a "crosspromo" interstitial, fetches the next
 * one and destroys itself.
 */
using UnityEngine;

public class GBNHZCrosspromoShow : MonoBehaviour
{
	public float loadTimer = 1f;
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		loadTimer -= Time.unscaledDeltaTime;

		if (loadTimer < 0) {
			Heyzap.HZInterstitialAd.ShowWithOptions (new Heyzap.HZShowOptions () { 
				Tag = "crosspromo"
			});
			Heyzap.HZInterstitialAd.Fetch ("crosspromo");		

			Destroy (gameObject);
		}
		
	}
}
