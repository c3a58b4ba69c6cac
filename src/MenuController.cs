/*
 * Drives the main menu: Start restores money, progress and purchases from PlayerPrefs and decides
 * whether to open the shop directly, and Update keeps the money labels current. Purchases here and
 * in BuyRod raise adsCounter, and every third one sets isADS, which Update turns into an ad after
 * 3.5 unscaled seconds. Location and mission choices are written to PlayerPrefs for the game
 * scene, and LoadLevelGame only switches scenes when no ad is pending.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
	private static MenuController _instance;

	public static MenuController Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<MenuController> ();
				if (_instance == null)
				{
					var instanceContainer = new GameObject ("MenuController");
					_instance = instanceContainer.AddComponent<MenuController> ();
				}
			}

			return _instance;
		}

	}



	[Header("Переменные")]

	public int money;

	private int numLocation;

	public int haveNewRod;

	private int isStart;

	public int adsCounter;

	public int equip;

	[Header("Объекты")]

	public GameObject[] fishLocations;
	public GameObject[] equips;
	public GameObject[] lockMissions;

	public GameObject windowShop;
	public GameObject windowMissions;
	public GameObject windowMain;
	public GameObject windowLoading;

	public Text textMoney;
	public Text textMoneyLocation;
	public Text textMissions;

	public GameObject costObj;

	public GameObject[] coils;
	public GameObject[] equipRods;
	public GameObject[] equipMainRods;

	public Text chooseLocation;

	public bool isADS;
	private float timer;

	public int maxOpenLevel;
	public int currentLevel;

	void Start()
	{
		maxOpenLevel = PlayerPrefs.GetInt ("maxOpenLevel", 1);
		currentLevel = PlayerPrefs.GetInt ("currentLevel", 1);

		// Keeps maxOpenLevel at least currentLevel: max 3 with current 5 becomes 5, so finished
		// missions stay unlocked.
		if (maxOpenLevel <= currentLevel)
		{
			maxOpenLevel = currentLevel;
		}
		PlayerPrefs.SetInt ("maxOpenLevel", maxOpenLevel);


		adsCounter = PlayerPrefs.GetInt ("adsCounter", 0); 




		equip = PlayerPrefs.GetInt ("equip", 0);
		if (equip == 1)
		{
			costObj.SetActive (false);
		}


		isStart= PlayerPrefs.GetInt ("isStart", 0);

		// A return from the game's shop button opens the shop once; any other arrival grants a
		// fishing line again.
		if (isStart == 1)
		{
			OpenWindowShop ();
			PlayerPrefs.DeleteKey ("isStart");
		} else
		{
			PlayerPrefs.SetInt ("isHaveLines", 1);
		}




		haveNewRod = PlayerPrefs.GetInt ("haveNewRod", 0);

		money = PlayerPrefs.GetInt ("money", 0);
		numLocation = PlayerPrefs.GetInt ("numLocation", 0);
		// numLocation must index fishLocations; BuyNewLocation sets it to 1.
		fishLocations [numLocation].SetActive (true);
	}

	void Update()
	{
		if (isADS)
		{
			// Unscaled time keeps the countdown running even when timeScale is 0.
			timer += Time.unscaledDeltaTime;
			if (timer >= 3.5f)
			{
				GBNHZshow.Instance.ShowNow ();
				timer = 0f;
				isADS = false;
			}
		}

		textMoney.text = money.ToString ();
		textMoneyLocation.text = money.ToString ();

	}

	public void CheckCoils ()
	{
		// Coil buttons are disabled only while a line is owned.
		if (PlayerPrefs.GetInt ("isHaveLines", 0) == 1)
		{
			CoilsInterectable ();
		}
	}

	public void Save ()
	{
		PlayerPrefs.SetInt ("money", money);
	}

	public void CoilsInterectable ()
	{
		foreach (GameObject i in coils)
		{
			i.GetComponent<Button> ().interactable = false;
		}
	}

	public void SelectLocation (int n)
	{
		
		chooseLocation.text = "LOADING...";
		PlayerPrefs.SetInt ("numLocation", n);
		LoadLevelGame ();
	}

	public void BuyNewLocation ()
	{
		// Costs 1000; money changes only in memory until Save writes it.
		if (money >= 1000)
		{
			money = money - 1000;

			adsCounter++;
			PlayerPrefs.SetInt ("adsCounter", adsCounter);

			if (adsCounter % 3 == 0)
			{
				isADS = true;
			}

			costObj.SetActive (false);
			PlayerPrefs.SetInt ("numLocation", 1);
			equip = 1;
			PlayerPrefs.SetInt ("equip", equip);
		}
	}

	public void OpenWindowMissions ()
	{
		windowMain.SetActive (false);
		windowMissions.SetActive (true);
		// Each unlocked mission clears one lock; past the last mission, maxOpenLevel is higher than
		// the lock count.
		for (int i = 0; i < maxOpenLevel && i < lockMissions.Length; i++)
		{
			lockMissions [i].SetActive (false);
		}
	}

	public void OpenWindowShop ()
	{
		windowMain.SetActive (false);
		windowShop.SetActive (true);
	}

	public void LoadLevelGame ()
	{
		// While an ad is pending nothing loads, though SelectLocation has already shown its
		// loading text and saved the location.
		if (!isADS)
		{
			windowLoading.SetActive (true);
			Application.LoadLevel (1);
		}
	}

	public void SelectMission (int n)
	{
		textMissions.text = "LOADING...";
		// The chosen mission goes to currentLevel, which GameController and MissionController read
		// at scene start.
		PlayerPrefs.SetInt ("currentLevel", n);
		windowShop.SetActive (true);
		windowMissions.SetActive (false);
	}



}
