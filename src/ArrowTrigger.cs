/*
 * Flips GameController.Instance.isSide each time a 2D trigger tagged "Side" is entered; other tags
 * are ignored.
 */
using UnityEngine;

public class ArrowTrigger : MonoBehaviour
{
	public ArrowTrigger ()
	{
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag ("Side")) {
			if (GameController.Instance.isSide) {
				GameController.Instance.isSide = false;
			} else {
				GameController.Instance.isSide = true;				
			}
		}

	}

}
