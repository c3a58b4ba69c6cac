/*
 * A float shop where saved keys "Float"+n mark owned floats and "FloatCurrent" marks the equipped
 * one; float 1 is marked owned on Start. Owned floats are selected and others are bought when
 * money covers cost. equips holds one marker per float at index n - 1.
 */
using UnityEngine;
using UnityEngine.UI;


public class BuyFloat : MonoBehaviour
{
	public int indefin;
	public int cost;
	private int idRod;
	public MenuController menuCntrl;
	public GameObject priceObject;
	public GameObject Equip;
	public GameObject[] equips;

	void Start ()
	{
		
		PlayerPrefs.SetInt ("Float" + 1.ToString (), 1);

	}						
					
	public void ButtonBuyFloat(int n){
		if (PlayerPrefs.HasKey ("Float" + n.ToString())) {	
			SelectFloat (n);
		} else {
			BuyNewFloat (n);
		}
	}

	void OnEnable ()
	{ 
		// Hides the price of owned floats other than float 1 and shows it for unowned ones; float
		// 1 keeps its scene state.
		if (PlayerPrefs.HasKey ("Float" + indefin.ToString())) {
			if (indefin != 1) {
				priceObject.SetActive (false);
			}

		} else {
			priceObject.SetActive (true);
		}
			
		// FloatCurrent defaults to 1, so the first marker shows when nothing has been chosen.
		equips [PlayerPrefs.GetInt ("FloatCurrent", 1) - 1].SetActive (true);

	}

	public void SelectFloat(int n) {
		PlayerPrefs.SetInt ("FloatCurrent", n);

		foreach(GameObject x in equips){
			x.SetActive (false);
		}
		equips [n - 1].SetActive (true);
	}

	public void BuyNewFloat(int n)
	{
		if (menuCntrl.money >= cost) {
			
			menuCntrl.money -= cost;

			MenuController.Instance.adsCounter++;
			PlayerPrefs.SetInt ("adsCounter", MenuController.Instance.adsCounter);
			if (MenuController.Instance.adsCounter % 3 == 0) {
				MenuController.Instance.isADS = true;
			}
			

			PlayerPrefs.SetInt ("money", menuCntrl.money);

			priceObject.SetActive (false);
			PlayerPrefs.SetInt ("Float" + n.ToString (), 1);
			SelectFloat (n);
		}
	}
}
