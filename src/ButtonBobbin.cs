/*
 * While the first touch moves, a ray from the main camera through it that hits any 3D collider
 * calls btnTap, once per frame.
 */
using UnityEngine;

public class ButtonBobbin : MonoBehaviour
{
	public ButtonBobbin ()
	{
	}

	void Update ()
	{
		if (Input.touchCount > 0) { 
			if (Input.GetTouch (0).phase == TouchPhase.Moved) { 
				Debug.Log("Ray");
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				if (Physics.Raycast(ray)){
					GameController.Instance.btnTap ();
				}
			}
		}
	}
}
