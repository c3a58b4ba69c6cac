/*
 * Runs one fishing round in the game scene: Start restores progress from PlayerPrefs and picks the
 * rod, location and size-zone position, then Update drives the round frame by frame. btnTap first
 * starts the size bar and then stops it, deciding the fish size; Update plays the cast, waits a
 * random time for the bite, and while isBite runs reeling, tension and distance. The round ends in
 * Fishing when the float comes close, in FishOff when the fish escapes, or in a broken line when
 * tension peaks. BtnSell then pays out, advances missions through MissionController and reloads
 * the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameController : MonoBehaviour
{

	private static GameController _instance;

	/// <summary>
	/// Returns the scene's GameController, searching once and creating a bare one when none exists;
	/// a created one has all inspector references unset.
	/// </summary>
	public static GameController Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<GameController> ();
				if (_instance == null)
				{
					var instanceContainer = new GameObject ("GameController");
					_instance = instanceContainer.AddComponent<GameController> ();
				}
			}

			return _instance;
		}

	}




	[Header("Переменные")]

	public int numLocation;
	public int numRod;
	public int numColorRod;


	public Quaternion fromRotation;
	public Quaternion toRotation;
	public float speedRotation; // скорость поворота 
	public bool isRotate;  

	private float angle;
	public float count;
	public bool isBite;
	public bool isUp;
	public int strenght;

	public float sizeFish;
	public int randomTransform;
	public bool isStart;
	public bool isSide;
	public float variableSpeedRotation; // скорость поворота 
	public float timerFishing;
	public float randomTimeFishing;

	public bool isThrow;
	public float distanceToFish;
	public float maxTension;
	public float minTension;
	public float timerTension;

	/// <summary>
	/// Rises while reeling at a high count; at 200 the line breaks, which is also where barTenion
	/// is full.
	/// </summary>
	public float Tension;

	public float fishingRodParametr;
	public float fishingRodTensionParametr;

	public float fishStrenght;
	public float fishSize;
	public bool isTimeSizeShow;
	public float sizeTimer;
	public float fishSizeAmount;
	public int numFloat;

	public int randomSizeFish;

	/// <summary>
	/// Lower bound of the size roll; stays 1 unless a tap stops inside the highlighted zone.
	/// </summary>
	public int minRandomSizeFish;


	public Image FishImage;
	public Text FishText;

	public int fishCount;
	public int money;

	public int fishingFloats;

	public int countFish;

	public bool isCrash;
	public bool isWin;
	public int numMission;

	public int countLose;

	public int numberRod;
	public int isHaveLines;

	[Header("Массивы")]

	public GameObject[] Locations; // массив локаций
	public Sprite[] FishingRods; // массив удочек
	public Transform[] sizeFishTransform;
	public Sprite[] FishingFloats; // массив поплавков

	public GameObject[] GUIForRod; // массив удочек

	[Header("Объекты")]

	public GameObject FishingRod;
	public GameObject[] BobbinHand;
	public Image barAmount;
	public GameObject sizeFishZone;
	public GameObject sizeFishArrow;
	public Image barTenion;
	public Image barFishSize;
	public GameObject[] btnTapSizeFish;
	public GameObject BarSizeFishAll;
	public GameObject textBigSizeFish;



	public Animator rodAnimator;

	public GameObject Float;
	public GameObject fishingWindow;

	public GameObject[] coil;
	public GameObject[] rod;

	public GameObject windowFishOff;
	public Image FishOffImage;
	public Text FishOffText;

	public GameObject windowWin;
	public GameObject windowLineBroken;
	public Text lineBrokenMoneyText;

	public Text FishCountText;

	public Text txtMoney;

	public int Tutor;
	public GameObject Tutorial;

	public bool isPause;


	void Start()
	{
		Time.timeScale = 1f;

		// With the tutorial unseen, time stops until EndTutorial restores it; the bite logic in
		// Update also needs a time scale of 1.
		Tutor = PlayerPrefs.GetInt ("tutor", 0);
		if (Tutor == 0)
		{
			Time.timeScale = 0f;
			Tutorial.SetActive (true);
		}
		countLose = PlayerPrefs.GetInt ("countLose", 0);

		numMission = PlayerPrefs.GetInt ("currentLevel", 1);
		countFish = PlayerPrefs.GetInt ("countFish", 0);

		minRandomSizeFish = 1;

		numFloat = PlayerPrefs.GetInt ("FloatCurrent", 1);

		fishingRodTensionParametr = PlayerPrefs.GetFloat ("fishingRodTensionParametr", 1f);
		fishingRodParametr = PlayerPrefs.GetFloat ("fishingRodParametr", 1f);
		numLocation = PlayerPrefs.GetInt ("numLocation", 0);
		numberRod = PlayerPrefs.GetInt ("TypeRod", 0);


		barAmount.fillAmount = 0;

		// The chosen zone index also selects which fill slice btnTap accepts as a hit.
		randomTransform = UnityEngine.Random.Range (0, sizeFishTransform.Length);

		sizeFishZone.GetComponent<Transform> ().position = sizeFishTransform [randomTransform].position;
		sizeFishZone.GetComponent<Transform> ().rotation = sizeFishTransform [randomTransform].rotation;

		// strenght 2 caps count at 500, where barAmount is full: 500 / 1000 × 2 = 1.
		strenght = 2;


		Load ();

		Locations [numLocation].SetActive (true);

		// Overwrites the numRod set by Load; CountRod is stored 1-based by the shop, so CountRod 3
		// shows FishingRods[2].
		numRod = PlayerPrefs.GetInt ("CountRod", 1) - 1;
		Debug.Log ("NumRod " + numberRod);
		// TypeRod, written by the shop, indexes GUIForRod, btnTapSizeFish and BobbinHand.
		GUIForRod[numberRod].SetActive(true);

		FishingRod.GetComponent<SpriteRenderer> ().sprite = FishingRods [numRod]; 

		sizeFish = 1;



		// Without a line the tap button is hidden and the line-broken window offered, so fishing
		// waits for BuyFishinLine.
		isHaveLines = PlayerPrefs.GetInt ("isHaveLines", 0);
		if (isHaveLines == 0)
		{
			btnTapSizeFish [numberRod].SetActive (false);
			windowLineBroken.SetActive (true);

		}

	}

	public void EndTutorial()
	{
		Time.timeScale = 1f;
		Tutorial.SetActive (false);
		PlayerPrefs.SetInt ("tutor", 1);

	}

	public void SoundPlay (string s)
	{
		// Looks the object up by name on every call, so s must name an active object carrying an
		// AudioSource.
		GameObject.Find (s).GetComponent<AudioSource> ().Play ();
	}

	/// <summary>
	/// Ads are shown after missions 4, 7, 10, 12, 14, 16 and 18, and after every mission from 20
	/// on, once each.
	/// </summary>
	public void Win ()
	{
		if (MissionController.Instance.numMission == 4 || MissionController.Instance.numMission == 7 || MissionController.Instance.numMission == 10)
		{
			GBNHZshow.Instance.ShowNow();
		}

		if (MissionController.Instance.numMission == 12 || MissionController.Instance.numMission == 14 || MissionController.Instance.numMission == 16 || MissionController.Instance.numMission == 18 || MissionController.Instance.numMission == 20)
		{
			GBNHZshow.Instance.ShowNow();
		}

		if (MissionController.Instance.numMission > 20)
		{
			GBNHZshow.Instance.ShowNow();
		}

		SoundPlay ("sndWin");
		windowWin.SetActive (true);
		isWin = true;
		LANRIDORFlurry.Instance.pSetEventStr ("User Win");
	}

	//Действия при нажатии кнопкой удочки
	public void btnTap ()
	{
		// The first tap starts the size bar sweep and draws the distance (60 to 99) and bite wait
		// (3 to 9 seconds) from integer ranges; the next tap stops the bar.
		if (!isStart)
		{
			isStart = true;
			distanceToFish = UnityEngine.Random.Range (60, 100);
			randomTimeFishing = UnityEngine.Random.Range (3, 10);
		}

		//Вычисление размера рыбы
		else if (isStart)
		{
			isStart = false;
			btnTapSizeFish[numberRod].SetActive (false);
			// Starts the two-second cast sequence handled in Update.
			isTimeSizeShow = true;



			// Each of the five zone positions owns a slice of the bar fill. Stopping inside the
			// active slice raises the roll's floor to 20 × (rod type + 1), for example 60 with rod
			// type 2. Note that minRandomSizeFish stays raised for any later taps in this scene.
			if ((randomTransform == 0 && (fishSizeAmount >= 0.000f) && (fishSizeAmount <= 0.150f)) ||
				(randomTransform == 1 && (fishSizeAmount >= 0.207f) && (fishSizeAmount <= 0.416f)) ||
				(randomTransform == 2 && (fishSizeAmount >= 0.507f) && (fishSizeAmount <= 0.655f)) ||
				(randomTransform == 3 && (fishSizeAmount >= 0.682f) && (fishSizeAmount <= 0.811f)) ||
				(randomTransform == 4 && (fishSizeAmount >= 0.838f) && (fishSizeAmount <= 1.000f)))
			{
				textBigSizeFish.SetActive (true);

				minRandomSizeFish = 20*(numberRod + 1);
			}


			// Roll from minRandomSizeFish to 99: below 85 gives a small fish, 85–95 medium, 96–99
			// large. With a floor of 80, the chance of a fish above small is 15 out of 20.
			randomSizeFish = UnityEngine.Random.Range (minRandomSizeFish, 100);
			Debug.Log (randomSizeFish);



			// A roll of 90 gives sizeFish 2 and 97 gives 3; sizeFish later scales bite count,
			// reeling speed, tension and the fish band.
			if (randomSizeFish < 85)
			{
				sizeFish = 1f;
			}
			else if (randomSizeFish >= 85)
			{
				sizeFish = 2;

				if (randomSizeFish >= 96)
				{
					sizeFish = 3;
				}
			}
		


			
		}


	}

	//Старт и стоп катушки с правой стороны
	public void btnTapRotate ()
	{
		isRotate = true;
	}

	public void btnTapOff ()
	{
		isRotate = false;
	}




	//Загрузка данных
	public void Load ()
	{
		numLocation = PlayerPrefs.GetInt ("numLocation", 0);
		numRod = PlayerPrefs.GetInt ("numRod", 0);
		money = PlayerPrefs.GetInt ("money", 0);




	}

	//Поимка рыбы
	public void Fishing ()
	{
		SoundPlay ("sndFishUp");
		fishingWindow.SetActive (true);

		// Each size draws from its own index band, 0–3, 4–7 or 8–9, so the FishSetup arrays need
		// at least ten entries; fishCount keeps the pick for BtnSell.
		if (sizeFish == 1)
		{
			fishCount = UnityEngine.Random.Range (0, 4);
			FishImage.sprite = FishSetup.Instance.imagesFish [fishCount];
			FishText.text = "WEIGHT        " + FishSetup.Instance.weight [fishCount].ToString () + "kg" + "\n" + " COST         " + FishSetup.Instance.cost [fishCount].ToString ();
		}
		else if (sizeFish == 2)
		{
			fishCount = UnityEngine.Random.Range (4, 8);
			FishImage.sprite = FishSetup.Instance.imagesFish [fishCount];
			FishText.text = "WEIGHT        " + FishSetup.Instance.weight [fishCount].ToString () + "kg" + "\n" + " COST         " + FishSetup.Instance.cost [fishCount].ToString ();
		}
		else if (sizeFish == 3)
		{
			fishCount = UnityEngine.Random.Range (8, 10);
			FishImage.sprite = FishSetup.Instance.imagesFish [fishCount];
			FishText.text = "WEIGHT        " + FishSetup.Instance.weight [fishCount].ToString () + "kg" + "\n" + " COST         " + FishSetup.Instance.cost [fishCount].ToString ();
		}



	}

	public void FishOff ()
	{

		// Shows the escaped fish using the same bands as Fishing; fishCount is overwritten but
		// nothing is paid.
		windowFishOff.SetActive (true);
		if (sizeFish == 1)
		{
			fishCount = UnityEngine.Random.Range (0, 4);
			FishOffImage.sprite = FishSetup.Instance.imagesFish [fishCount];
			FishOffText.text = "WEIGHT        " + FishSetup.Instance.weight [fishCount].ToString () + "kg" + "\n" + " COST         " + FishSetup.Instance.cost [fishCount].ToString ();
		}
		else if (sizeFish == 2)
		{
			fishCount = UnityEngine.Random.Range (4, 8);
			FishOffImage.sprite = FishSetup.Instance.imagesFish [fishCount];
			FishOffText.text = "WEIGHT        " + FishSetup.Instance.weight [fishCount].ToString () + "kg" + "\n" + " COST         " + FishSetup.Instance.cost [fishCount].ToString ();
		}
		else if (sizeFish == 3)
		{
			fishCount = UnityEngine.Random.Range (8, 10);
			FishOffImage.sprite = FishSetup.Instance.imagesFish [fishCount];
			FishOffText.text = "WEIGHT        " + FishSetup.Instance.weight [fishCount].ToString () + "kg" + "\n" + " COST         " + FishSetup.Instance.cost [fishCount].ToString ();
		}
	}

	//Продажа рыбы
	public void BtnSell ()
	{

		// The count is saved before UpdateMission reads it; that call may reset it to 0 and set
		// isWin.
		countFish++;
		PlayerPrefs.SetInt ("countFish", countFish);
		FindObjectOfType<MissionController> ().UpdateMission ();

		// Pays the price of the fish picked in Fishing.
		money = money + FishSetup.Instance.cost [fishCount];
		Save ();
		fishingWindow.SetActive (false);

		if (isWin)
		{
			Win ();
		} else
		{
			// Without a win the game scene reloads for the next cast.
			Application.LoadLevel (1);
		}
	}

	//Перезагрузка уровня
	public void LevelRestart ()
	{
		Application.LoadLevel (1);
	}

	//Выход в главное меню
	public void ExitInMenu ()
	{
		Application.LoadLevel (0);

	}

	//Пауза
	public void SetPause ()
	{
		Time.timeScale = 0f;
		isPause = true;
	}

	//Запуск игры
	public void SetPlay ()
	{
		Time.timeScale = 1f;
		isPause = false;
	}

	//Кнопка "Продолжить"
	public void BtnWin ()
	{


		numMission++;
		PlayerPrefs.SetInt ("numMission", numMission);
		Application.LoadLevel (1);

	}

	//Кнопка "К выбору мест"
	public void BtnShop ()
	{
		// The isStart key makes MenuController open the shop window on arrival and then delete the
		// key.
		PlayerPrefs.SetInt ("isStart", 1);
		Application.LoadLevel (0);
	}

	//Сохранение данных
	public void Save ()
	{
		PlayerPrefs.SetInt ("money", money);
	}

	public void AdsCheck ()
	{
		// countLose is raised before each call, so an ad shows on every second loss: losses 2, 4,
		// 6.
		if (countLose % 2 == 0)
		{
			GBNHZshow.Instance.ShowNow ();
		}
		PlayerPrefs.SetInt ("countLose", countLose);
	}


	//Сброс данных
	public void AllRestart ()
	{
		// Wipes every saved key, including money, purchases and progress, then returns to the
		// menu.
		PlayerPrefs.DeleteAll ();
		Application.LoadLevel (0);
	}

	//Покупка лесок
	public void BuyFishinLine ()
	{
		// A line costs 100; with less money nothing happens. The reload lets Start read
		// isHaveLines 1.
		if (money >= 100)
		{
			money -= 100;

			isHaveLines = 1;
			PlayerPrefs.SetInt ("money", money);
			PlayerPrefs.SetInt ("isHaveLines", isHaveLines);
			Application.LoadLevel (1);
			windowLineBroken.SetActive (false);
		}
	}



	void Update()
	{
		// While paused nothing advances; the phases below are cast, wait, bite and size sweep,
		// guarded by isTimeSizeShow, isThrow, isBite and isStart.
		if (!isPause)
		{
			txtMoney.text = money.ToString ();
			
			//Числа интервала показа размера рыбы
			if (isTimeSizeShow)
			{
				sizeTimer += Time.deltaTime;
				
				// Between one and two seconds the throw animation is requested on every frame.
				if (sizeTimer >= 1.0)
				{
					rodAnimator.Play ("RodTrowAnimation");
				}
				
				// At two seconds the cast lands: the timer resets, the size bar hides and the
				// float sprite appears; FloatCurrent is 1-based.
				if (sizeTimer >= 2f)
				{
					SoundPlay ("sndSplash");
					sizeTimer = 0f;
					isTimeSizeShow = false;
					isThrow = true;
					BarSizeFishAll.SetActive (false);
					textBigSizeFish.SetActive (false);
					Float.GetComponent<SpriteRenderer> ().sprite = FishingFloats [numFloat - 1];
					Debug.Log ("NUM FLOAT   " + numFloat);
				}
			}
			
			//Таймер до появления поплавка
			if (isThrow)
			{
				timerFishing += Time.deltaTime;
				if (timerFishing >= randomTimeFishing)
				{
					// The distance is drawn again at the bite, replacing the one from btnTap;
					// count starts at 200 × sizeFish, 400 for a medium fish.
					distanceToFish = UnityEngine.Random.Range (60, 100);
					isThrow = false;
					isBite = true;
					count = 200 * sizeFish;
					Float.GetComponent<Transform> ().localScale = new Vector3 (1, 0.09f, 1);


				}
			}

			//Объект натяжения
			barTenion.fillAmount = Tension / 200;




			// With strenght 2, count 250 fills half the bar.
			barAmount.fillAmount = count / 1000 * strenght;
			
			//Кусание рыбы и выполнение действий с различными движениями в левую и правую сторону
			if (isBite && Time.timeScale == 1)
			{
				if (isRotate)
				{
					//Вызов звука на движение трещотки
					SoundPlay ("sndBobbin");
					
					// Reeling adds sizeFish per frame, capped at 1000 / strenght, 500 here.
					count = count + 2 * sizeFish / 2;
					
					if (count >= 1000 / strenght)
					{
						count = 1000 / strenght;
					}
					
					
					
					// Above count 430 each reeling frame adds sizeFish /
					// fishingRodTensionParametr; a large fish with parameter 1 breaks the line
					// after 67 frames.
					if (count >= 430)
					{
						Tension = Tension + 1 * sizeFish / fishingRodTensionParametr;
					}
					
					
					angle++;
					BobbinHand [numberRod].GetComponent<Transform> ().rotation
					= Quaternion.AngleAxis (5 * -angle, new Vector3 (0, 0, 5));
					
					
					// With fishingRodParametr and sizeFish both 1, reeling from 80 to 20 takes
					// 1200 frames.
					distanceToFish = distanceToFish - 0.05f * fishingRodParametr / sizeFish;
					
					
					float calculation = sizeFish * 10000;
					
					
					// The float sinks by distance / (sizeFish × 10000) per frame, 0.008 units at
					// distance 80 for a small fish.
					Float.GetComponent<Transform> ().position = new Vector3 (Float.GetComponent<Transform> ().position.x, Float.GetComponent<Transform> ().position.y - distanceToFish / calculation);
					
					
				} else
				{
					
					
					// Idle frames drain count by sizeFish, never below 0.
					count = count - 2 * sizeFish / 2;
					
					
					if (count <= 0)
					{
						count = 0;  
					}
					
					
					// The reel handle turns the other way, at 2 degrees per step of angle instead
					// of 5.
					angle++;
					BobbinHand [numberRod].GetComponent<Transform> ().rotation
					= Quaternion.AngleAxis (2 * angle, new Vector3 (0, 0, 5));
					
					// Once count is 50 or less the fish swims off 0.8 per frame; from 80 it
					// reaches 150 in 88 frames.
					if (count <= 50)
					{
						distanceToFish = distanceToFish + 0.8f;
					}
					
					
					float calculation = sizeFish * 20000;
					
					
					Float.GetComponent<Transform> ().position = new Vector3 (Float.GetComponent<Transform> ().position.x, Float.GetComponent<Transform> ().position.y + distanceToFish / calculation);
					
					
					
				}
				
				// A broken line ends the bite, clears the saved fish count and counts a loss;
				// isHaveLines 0 makes the next Start demand a new line.
				if (Tension >= 200)
				{
					
					isBite = false;
					
					isStart = true;
					
					
					Tension = 0;
					
					PlayerPrefs.DeleteKey ("countFish");
					countLose++;
					AdsCheck ();
					
					SoundPlay ("sndLineBroken");
					
					windowLineBroken.SetActive (true);
					lineBrokenMoneyText.text = money.ToString ();
					PlayerPrefs.SetInt ("isHaveLines", 0);
					
				}
				
				// At 150 the fish escapes; handled like a break, but the line is kept.
				if (distanceToFish >= 150)
				{
					FishOff ();
					
					isBite = false;
					
					isStart = true;


					Tension = 0;
					
					PlayerPrefs.DeleteKey ("countFish");
					countLose++;
					AdsCheck ();
					
					
				}
				
				// At 20 or less the fish is caught: the mission text shows the count before this
				// catch is sold, then Fishing shows the result.
				if (distanceToFish <= 20)
				{
					
					if (numMission <= 10)
					{
						FishCountText.text = "CATCH A FISH (" + GameController.Instance.countFish.ToString () + " / 1)";
					} 
					else if (numMission > 10 && numMission <= 20)
					{
						FishCountText.text = "CATCH TWO FISH (" + GameController.Instance.countFish.ToString () + " / 2)";
					} 
					else if (numMission > 20 && numMission <= 30)
					{
						FishCountText.text = "CATCH THREE FISH (" + GameController.Instance.countFish.ToString () + " / 3)";
					}


					Fishing ();
					
					Debug.Log ("Рыба пойман");
					
					isBite = false;
					
				}
			}
			
			
			//Полоса размера рыбы, увеличется до 50 и уменьшается до 0
			if (isStart)
			{
				
				// The sweep moves 0.5 per frame and wraps at 50, so one pass takes 100 frames and
				// fishSizeAmount runs from 0 to 0.99.
				fishSizeAmount = fishSize / 50;
				
				barFishSize.fillAmount = fishSizeAmount;
				
				fishSize = fishSize + 0.5f;
				if (fishSize >= 50)
				{
					fishSize = 0;
				}
			}
		}
	}
}
