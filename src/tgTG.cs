/*
 * Holds one public integer field, Bonuzzz, and no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class tgTG : MonoBehaviour {

	public int Bonuzzz;
}
