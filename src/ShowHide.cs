/*
 * Each frame, shows btn1 and btn2 while any menu object is active and hides them otherwise.
 * SetActive is called only when a button's state must change.
 */
using UnityEngine;

public class ShowHide : MonoBehaviour
{
	public GameObject[] menu;
	public GameObject btn1;
	public GameObject btn2;

	private bool isMenuActive;
	private int i;

	void Update ()
	{

		isMenuActive = false;
		foreach (GameObject x in menu) {
			if (x.activeSelf == true) {
				isMenuActive = true;
			}
		}

		if (isMenuActive == true) {
		
			if (btn1.activeSelf != true) {
				btn1.SetActive (true);
			}

			if (btn2.activeSelf != true) {
				btn2.SetActive (true);
			}

		} else {
		
			if (btn1.activeSelf != false) {
				btn1.SetActive (false);
			}

			if (btn2.activeSelf != false) {
				btn2.SetActive (false);
			}

		}
	}



}
