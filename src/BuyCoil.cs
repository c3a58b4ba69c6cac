/*
 * A one-time coil purchase whose button state comes from the saved isHaveLines flag. Buying spends
 * money, advances the shared ad counter and saves the chosen coil, and once the coil is owned,
 * Update keeps asking MenuController to refresh the coil buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using Heyzap;

public class BuyCoil : MonoBehaviour
{
	public int indefin;
	public int cost;
	private int idRod;
	public MenuController menuCntrl;

	public int count;

	public int isHaveLines;

	void Start ()
	{
		isHaveLines = PlayerPrefs.GetInt ("isHaveLines", 0);
		if (isHaveLines == 1) {
			gameObject.GetComponent<Button> ().interactable = false;
		} else {
			gameObject.GetComponent<Button> ().interactable = true;
		}
	}

	public void ButtonBuyCoil (int n)
	{
		BuyNewCoil (n);
	}

	public void BuyNewCoil (int n)
	{
		if (menuCntrl.money >= cost && isHaveLines != 1) {
			menuCntrl.money -= cost;
			isHaveLines = 1;
			MenuController.Instance.adsCounter++;
			PlayerPrefs.SetInt ("adsCounter", MenuController.Instance.adsCounter);
			// Every third purchase counted in adsCounter, which BuyFloat also advances, sets
			// isADS; that happens at counts 3, 6 and 9.
			if (MenuController.Instance.adsCounter % 3 == 0) {
				MenuController.Instance.isADS = true;
			}


			PlayerPrefs.SetInt ("money", menuCntrl.money);
			PlayerPrefs.SetInt ("Coil", n);
		} else {
			isHaveLines = 0;
		}
		PlayerPrefs.SetInt ("isHaveLines", isHaveLines);

	}

	void Update ()
	{
		if (isHaveLines == 1) {
			
			MenuController.Instance.CoilsInterectable ();
		}
	}


}
