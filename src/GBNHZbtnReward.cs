using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The rewarded-ad button. A tap starts one GBNHZshowReward for this button, which stays loading
/// (not interactable) until that calls EndLoading.
/// </summary>
public class GBNHZbtnReward : MonoBehaviour
{
	public void BtnShowReward ()
	{
		GetComponent<Button> ().interactable = false;
		GameObject reward = new GameObject ("GBNHZshowReward");
		reward.AddComponent<GBNHZshowReward> ().btn = gameObject;
	}

	public void EndLoading ()
	{
		GetComponent<Button> ().interactable = true;
	}
}
