/*
 * Tracks mission progress in the game scene: Start reads currentLevel and shows the goal for its
 * band, and UpdateMission, called from GameController.BtnSell after each sale, checks the fish
 * count against the band's target, then advances and saves the mission.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionController : MonoBehaviour
{
	private static MissionController _instance;

	public static MissionController Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<MissionController> ();
				if (_instance == null)
				{
					var instanceContainer = new GameObject ("MissionController");
					_instance = instanceContainer.AddComponent<MissionController> ();
				}
			}

			return _instance;
		}

	}




	//Уровни
	public int numMission;

	public Text textMission;

	void Start()
	{
		numMission = PlayerPrefs.GetInt ("currentLevel", 1);

		if (numMission <= 10)
		{
			textMission.text = "CATCH A FISH (" + GameController.Instance.countFish.ToString () + " / 1)";
		}
		
		else if (numMission > 10 && numMission <= 20)
		{
			textMission.text = "CATCH TWO FISH (" + GameController.Instance.countFish.ToString () + " / 2)";
		}

		else if (numMission > 20 && numMission <= 30)
		{
			textMission.text = "CATCH THREE FISH (" + GameController.Instance.countFish.ToString () + " / 3)";
		}

	}

	//Меняем задания
	public void UpdateMission ()
	{
		// Missions 1–10 only set isWin and advance; BtnSell then calls Win, which reads the
		// advanced number, so finishing mission 3 triggers the ad for 4.
		if (numMission <= 10 && GameController.Instance.countFish >= 1)
		{
			GameController.Instance.isWin = true;
			GameController.Instance.countFish = 0;
			PlayerPrefs.SetInt ("countFish", GameController.Instance.countFish);

			numMission++;
			PlayerPrefs.SetInt ("currentLevel", numMission);
		
		}

		else if (numMission > 10 && numMission <= 20 && GameController.Instance.countFish >= 2)
		{
			GameController.Instance.Win ();
			numMission++;
			PlayerPrefs.SetInt ("currentLevel", numMission);

			GameController.Instance.countFish = 0;
			PlayerPrefs.SetInt ("countFish", GameController.Instance.countFish);

		} 

		else if (numMission > 20 && numMission <= 30 && GameController.Instance.countFish >= 3)
		{
			GameController.Instance.Win ();
			numMission++;
			PlayerPrefs.SetInt ("currentLevel", numMission);


			GameController.Instance.countFish = 0;
			PlayerPrefs.SetInt ("countFish", GameController.Instance.countFish);
		}
	}
}
