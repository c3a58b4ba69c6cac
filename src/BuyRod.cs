/*
 * Shop button behaviour for one rod or rod colour item, with ownership kept as PlayerPrefs keys
 * such as Rod3 or OldColor2. OnEnable shows the price tag while the item is unowned, and each Btn
 * method either selects an owned item or buys it with MenuController money. Selecting stores the
 * 1-based choice plus CountRod, and for rods TypeRod, which GameController.Start later reads to
 * pick the rod sprite and rod interface.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyRod : MonoBehaviour
{

	/// <summary>
	/// Item number used in the ownership key checked by OnEnable; the button methods use their own
	/// n instead.
	/// </summary>
	public int indefin;
	public int cost;
	private int idRod;
	public MenuController menuCntrl;
	public GameObject priceObject;
	public GameObject Equip;
	public GameObject[] equips;
	public GameObject[] equipsRod;

	public bool isRod;
	public bool isOldColor;
	public bool isNewColor;
	/// <summary>
	/// Copied to the CountRod key on selection; GameController subtracts one to index its rod
	/// sprites.
	/// </summary>
	public int CountRod;
	/// <summary>
	/// Stored as TypeRod when a rod is selected; GameController uses it to index the rod interface,
	/// tap button and reel handle.
	/// </summary>
	public int typeRod;



	void OnEnable ()
	{

		if (isRod)
		{
			if (PlayerPrefs.HasKey ("Rod" + indefin.ToString ()))
			{
				priceObject.SetActive (false);
			}
			else
			{
				priceObject.SetActive (true);
			}
		}
		else if (isOldColor)
		{
			if (PlayerPrefs.HasKey ("OldColor" + indefin.ToString ()))
			{
				priceObject.SetActive (false);
				// Colour choices are stored 1-based, so a stored 2 enables equips[1]; with none
				// stored the first entry is shown.
				equips[PlayerPrefs.GetInt("OldColorCurrent", 1) - 1].SetActive(true);
			}
			else
			{
				priceObject.SetActive (true);
			}
		}
		else if(isNewColor)
		{
			if (PlayerPrefs.HasKey ("NewColor" + indefin.ToString ()))
			{
				priceObject.SetActive (false);
				equips[PlayerPrefs.GetInt("NewColorCurrent", 1) - 1].SetActive(true);
			}
			else
			{
				priceObject.SetActive (true);
			}
		}
	}



	public void BtnBuyRod (int n)
	{
		// n is 1-based: n = 1 checks key Rod1 and later enables equips[0].
		if (PlayerPrefs.HasKey ("Rod" + n.ToString ()))
		{
			SelectRod (n);
		}
		else
		{
			buyRod (n);
		}
	}

	void SelectRod (int n)
	{
		PlayerPrefs.SetInt ("Rod", n);
		PlayerPrefs.SetInt ("CountRod", CountRod);
		PlayerPrefs.SetInt ("TypeRod", typeRod);
		foreach (GameObject i in equips)
		{
			i.SetActive (false);
		}
		equips [n - 1].SetActive (true);

		// Also hides every object in MenuController's equipRods.
		foreach (GameObject i in MenuController.Instance.equipRods)
		{
			i.SetActive (false);
		}
	}

	void buyRod (int n)
	{
		// Without enough money nothing happens and the price tag stays.
		if (menuCntrl.money >= cost)
		{
			menuCntrl.money = menuCntrl.money - cost;
			MenuController.Instance.adsCounter++;
			PlayerPrefs.SetInt ("adsCounter", MenuController.Instance.adsCounter);

			// Every third purchase, counted across all shop items and the location purchase, flags
			// an ad; adsCounter 6 sets isADS.
			if (MenuController.Instance.adsCounter % 3 == 0)
			{
				MenuController.Instance.isADS = true;
			}

			PlayerPrefs.SetInt ("money", menuCntrl.money);
			priceObject.SetActive (false);

			PlayerPrefs.SetInt ("Rod" + n.ToString (), 1);

			// Buying a rod unlocks the new colour purchases checked in BtnBuyNewColor.
			MenuController.Instance.haveNewRod = 1;
			PlayerPrefs.SetInt ("haveNewRod", 1);

			SelectRod (n);
		}
	}



	public void BtnBuyOldColor (int n)
	{
		if (PlayerPrefs.HasKey ("OldColor" + n.ToString ()))
		{
			SelectOldColor (n);
		}
		else
		{
			BuyNewOldColor (n);
		}
	}

	public void BtnBuyNewColor (int n)
	{
		// New colours require haveNewRod to be 1; otherwise only a log message appears.
		if (MenuController.Instance.haveNewRod == 1)
		{
			if (PlayerPrefs.HasKey ("NewColor" + n.ToString ()))
			{
				SelectNewColor (n);
			}
			else
			{
				BuyNewNewColor (n);
			}
		}
		else
		{
			Debug.Log ("Купи её");
		}
	}


	void SelectNewColor (int n)
	{
		PlayerPrefs.SetInt ("NewColorCurrent", n);
		PlayerPrefs.SetInt ("CountRod", CountRod);


		foreach (GameObject i in equips)
		{
			i.SetActive (false);
		}

		foreach (GameObject i in MenuController.Instance.equipMainRods)
		{
			i.SetActive (false);
		}

		foreach (GameObject i in MenuController.Instance.equipRods)
		{
			i.SetActive (false);
		}

		equips [n - 1].SetActive (true);

	}

	void SelectOldColor (int n)
	{
		PlayerPrefs.SetInt ("OldColorCurrent", n);
		PlayerPrefs.SetInt ("CountRod", CountRod);

		foreach (GameObject i in MenuController.Instance.equipRods)
		{
			i.SetActive (false);
		}

		foreach (GameObject i in equips)
		{
			i.SetActive (false);
		}
			equips [n - 1].SetActive (true);
		foreach (GameObject i in MenuController.Instance.equipMainRods)
		{
			i.SetActive (false);
		}


	}

	void BuyNewOldColor (int n)
	{
		if (menuCntrl.money >= cost)
		{
			menuCntrl.money = menuCntrl.money - cost;
			MenuController.Instance.adsCounter++;
			PlayerPrefs.SetInt ("adsCounter", MenuController.Instance.adsCounter);

			if (MenuController.Instance.adsCounter % 3 == 0)
			{
				MenuController.Instance.isADS = true;
			}

			PlayerPrefs.SetInt ("money", menuCntrl.money);
			priceObject.SetActive (false);
			PlayerPrefs.SetInt ("OldColor" + n.ToString (), 1);
			SelectOldColor (n);
		}
	}

	void BuyNewNewColor (int n)
	{
		if (menuCntrl.money >= cost)
		{
			// Same charge as the other buy methods, with the ad count updated before the money is
			// taken.
			MenuController.Instance.adsCounter++;
			PlayerPrefs.SetInt ("adsCounter", MenuController.Instance.adsCounter);


			if (MenuController.Instance.adsCounter % 3 == 0)
			{
				MenuController.Instance.isADS = true;
			}
			
			menuCntrl.money = menuCntrl.money - cost;
			PlayerPrefs.SetInt ("money", menuCntrl.money);
			priceObject.SetActive (false);
			PlayerPrefs.SetInt ("NewColor" + n.ToString (), 1);
			SelectNewColor (n);
		}
	}
}
