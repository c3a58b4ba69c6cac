/*
 * Awake records each button's starting position, and ResizeGUI scales its x by the screen ratio
 * over the design ratio w/h, leaving y and z. The U key reapplies it.
 */
using UnityEngine;

public class Resizer : MonoBehaviour
{

	public GameObject[] btn;

	private Vector3[] vbtn;

	private float cw;
	private float ch;
	private float ck;

	public float w = 4f;
	public float h = 3f;

	private float k = 1f;


	public Resizer ()
	{
	}


	public void ResizeGUI ()
	{
		k = w / h;

		cw = Screen.width;
		ch = Screen.height;
		ck = cw / ch;

		for (int i=0; i<btn.Length; i++) 
		{
			// Design 4:3 (k 1.333) on a 16:9 screen (ck 1.778) moves x = 3 to 4.
			btn [i].transform.position = new Vector3(vbtn [i].x * ck / k, vbtn [i].y, vbtn [i].z);

		}	
			
	}

	public void Awake ()
	{
		vbtn = new Vector3[btn.Length];

		for (int i=0; i<btn.Length; i++) {
			vbtn [i] = btn [i].transform.position;
		}

		ResizeGUI ();
	}

	public void Update ()
	{

		if (Input.GetKeyDown (KeyCode.U))
			ResizeGUI ();
	}

}
