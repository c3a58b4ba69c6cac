/*
 * On Start, launches the Heyzap SDK with no option flags and opens its mediation test suite if
 * testAds is set.
 */
using UnityEngine;

public class GBNHZinit : MonoBehaviour
{
	public bool testAds;

	private void Start ()
	{
		Heyzap.HeyzapAds.Start ("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);

		Debug.Log ("Init Heyzap");
		if (testAds == true) {
			Heyzap.HeyzapAds.ShowMediationTestSuite ();
		}
	}
	
}
