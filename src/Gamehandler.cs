/*
 * Runs one gameplay scene of a parking game. Awake picks a random control layout and a random car.
 * Start activates only the current level's object, places the car at that level's spawn point and,
 * 8 seconds later, nearly freezes time behind an objective or tutorial dialogue. Confirming the
 * dialogue starts a countdown of four times the level's base time. Completion grades the elapsed
 * time into stars and coins stored in PlayerPrefs, while a crash or timeout runs a paid repair
 * countdown that ends in the fail dialogue. The handlers share the flags respawnClicked, hit and
 * startTimer, and use randomUi as the base index into Controls.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using PelderixAdSdk;

public class Gamehandler : MonoBehaviour, IuserInIcentivizedCallback {
	public GameObject car;
	public GameObject[] availableCars;
	private Transform obj;
	private Vector3 position;
	private Quaternion rotation;
	/// <summary>
	/// A single index into both availableCars and dummyCarBodies, so the two arrays must list
	/// matching cars in the same order.
	/// </summary>
	private int selectedCar;
	public CameraRotationLevelComplete cameraRotationHandler;
	public CameraRotationLevelFail cameraRotationHandler1;
	public GameObject failCamera;
	public bool rotateCamera;
	public GameObject rccCamera;
	public GameObject dummyCar;
	public GameObject[] dummyCarBodies;
	public GameObject dummyCamera;
	private int loadCounter;
	public GameObject loading;
	public GameObject levelCompleteDialogue;
	public AudioSource levelCompleteSound;
	public GameObject levelFailDialogue;
	public AudioSource levelFailSound;
	public GameObject tutorailDialogue;
	public GameObject PauseDialogue;
	public AudioSource ButtonClickSound;
	public GameObject[] Controls;
	public GameObject ObjectiveDialogue;
	public GameObject[] stars;
	public Text txt;
	public Text txt2;
	public Text[] afterpausetext;
	public GameObject afterResumeSheet;
	/// <summary>
	/// Base offset into Controls: after randomUiSelector it is 0, 7 or 14, and each layout uses
	/// seven consecutive slots from it, with slot 21 being the repair panel.
	/// </summary>
	public int randomUi;
	/// <summary>
	/// One root per level. Child 0 is the spawn pose, child 1's first child is the completion pose,
	/// and child 2 holds the parking target and its alternative slots.
	/// </summary>
	public GameObject[] practiceLevels;
	public int current_level;
	int total_levels;
	bool LoadLevel;
	int levelToBeSet;
	public GameObject careerModeEnvironment;
	public GameObject careerModeLevels;
	/// <summary>
	/// Tutorial sequencing flags: they make each hint animation start only once per scene load.
	/// </summary>
	private bool steeringChecker;
	private bool gearChecker;
	private bool animController;
	/// <summary>
	/// First-stage flag for the parking-slot relocation chain in respwanParkingPosition.
	/// </summary>
	public bool respawnChecker;
	/// <summary>
	/// False only on levels above 44, which allows a third parking slot before completion.
	/// </summary>
	public bool respawnCheckerThirdTime;
	public GameObject freeCamera;
	int frameCounter;
	Vector3 oldPosition;
	Quaternion oldrotation;
	/// <summary>
	/// While true, Update stops refreshing the respawn snapshot, so a repair restores the pose from
	/// before the crash.
	/// </summary>
	public bool hit;
	public bool respawnClicked;
	public Image respawnImage;
	public Text totalCoins;
	public Text requiredCoins;
	/// <summary>
	/// Repair cost. It starts at 15 and RepairMeDialogue adds 10 before showing it, so repairs cost
	/// 25, 35, 45 and so on within one scene.
	/// </summary>
	private int coinsToRepair;
	private int invokeTimer;
	public bool gameFailed;
	public bool startTimer;
	/// <summary>
	/// Base seconds per level index. The countdown is four times this value and the star thresholds
	/// are one and three times it.
	/// </summary>
	public float[] totaltime;
	public float currentLevelTime;
	public Text[] TimeText;
	public Text levelCompleteTime;
	int starsCount;
	public AudioSource starsSound;
	public Text levelCompleteCoins;
	int coinsEarned;
	public GameObject coinImage;
	public GameObject spareCoinImage;
	public AudioSource coinsSound;
	public int randomUserInterface;
	public GameObject delayControlImage;
	/// <summary>
	/// Limits showAds to a single interstitial request per scene load, whether the level ends in
	/// completion or failure.
	/// </summary>
	private bool displayAdsOnce;
	public AudioSource gpSound;
	/// <summary>
	/// Removes banners and sets the flag that MainMenuScript.showMainMenuAds checks, so returning
	/// to the menu can show an interstitial.
	/// </summary>
	void Awake(){
		MelrovikAds.destroyBanners();
		PlayerPrefs.SetInt("ChartBoastPart",1);
        LoadingAnimation ();
		// Random.Range with ints excludes the upper bound, so this yields 0, 1 or 2, which
		// randomUiSelector then maps to a Controls offset.
		randomUi = Random.Range (0, 3);
		randomUserInterface = randomUi;
		randomUiSelector ();
		// The same random index enables the matching dummy body used for the completion cutscene.
		selectedCar = Random.Range (0, availableCars.Length);
		availableCars [selectedCar].SetActive (true);
		dummyCarBodies [selectedCar].SetActive (true);
	}
	/// <summary>
	/// Maps layout 0, 1, 2 to Controls offsets 0, 7, 14. Update uses the mapped value to choose
	/// TimeText 0, 1 or 2.
	/// </summary>
	public void randomUiSelector(){
		if (randomUi == 1) {
			randomUi = 7;
		} else if (randomUi == 2) {
			randomUi = 14;
		}
	}
	void Start () {
		
		loadCounter = 0;
		invokeTimer = 0;
		coinsToRepair = 15;
		levelCompleteTime.text = null;
		levelCompleteCoins.text = null;
		totalCoins.text = null;
		requiredCoins.text = null;
		coinsEarned = 0;
		starsCount = 0;
		// For example, level 0 has a base of 18, which gives a 72-second countdown.
		totaltime = new float[]{
			18,18,18,18,20,25,25,60,30,30,//10
			25,60,40,35,45,18,18,18,18,25,//20
			25,25,35,35,42,35,35,40,50,55,//30
			90,80,80,90,70,100,50,60,105,80,//40
			120,130,100,80,70,120,100,140,130,100,//50
			150,150,150,130,130,150
		};
		frameCounter = 0;
		// Writes back the stored coin count with a default of 500, so a first run starts with 500
		// coins and later reads without a default see that value.
		PlayerPrefs.SetInt (MyPlayerPrefs.coins, PlayerPrefs.GetInt (MyPlayerPrefs.coins, 500));
		current_level = MyGameConstants.currentLevel;
		currentLevelTime = totaltime [current_level]*4;
		total_levels = 55;
		respawnCheckerThirdTime = true;
		// Levels from index 15 upward also enable the career environment and level set.
		if (current_level > 14) {
			careerModeLevels.SetActive (true);
			careerModeEnvironment.SetActive (true);	
		}
		set_level ();
	}
	void Update () {
		// The countdown runs only after a dialogue's OK or Play button, or after a repair, sets
		// startTimer.
		if (startTimer) {
			currentLevelTime -= Time.deltaTime;
			if (randomUi == 0) {
				TimeText [0].text = ToMinuteSeconds ((int)currentLevelTime);
			} else if (randomUi == 7) {
				TimeText [1].text = ToMinuteSeconds ((int)currentLevelTime);
			} else {
				TimeText [2].text = ToMinuteSeconds ((int)currentLevelTime);
			}
			// On timeout, respawnClicked is cleared so levelFailHandler shows the fail dialogue.
			// The car is frozen through isKinematic, and hit stops further pose snapshots.
			if (currentLevelTime <= 0) {
				
				respawnClicked = false;
				levelFailHandler();
				startTimer = false;
				hideControls ();
				cameraRotationHandler1.GetComponent<Camera>().enabled = true;
				DeactivateFreeCam ();
				rccCamera.SetActive (true);
				hit = true;
				car.GetComponent<Rigidbody> ().isKinematic = true;
			}
		}
		// The counter runs from 0 to 75 and then resets, so while not hit the car's pose is
		// captured every 76 frames as the repair respawn point.
		if (frameCounter == 75 && !hit) {
			frameCounter = 0;
			oldPosition = new Vector3 (car.transform.position.x, car.transform.position.y, car.transform.position.z);
			oldrotation = car.transform.rotation;
		}
		else if (!hit) {
			frameCounter++;
		}
	}
	/// <summary>
	/// Splits whole seconds into minutes and a zero-padded seconds part: 75 gives "1 : 15" and 65
	/// gives "1 : 05".
	/// </summary>
	string ToMinuteSeconds(float time){
		int m = (int)(time / 60f);
		int s = (int)(time % 60f);
		if (s >= 10) {
			return m + " : " + s;
		}
		else{
			return m + " : 0" + s;
		} 
	}
	public void LevelFailDecisionMaker(){
		RepairMeDialogue ();
	}
	/// <summary>
	/// Re-invokes itself once per second until invokeTimer reaches 8, about eight seconds, and then
	/// fails the level. A repair sets respawnClicked, which stops both branches.
	/// </summary>
	void LevelFailDecisionMakerCoRoutine(){
		if (invokeTimer != 8 && !respawnClicked) {
			++invokeTimer;
			Invoke ("LevelFailDecisionMakerCoRoutine", 1);
		}
		else if(invokeTimer == 8 && !respawnClicked){
			levelFailHandler ();
		}
	}
	public void LoadingAnimation()
	{
		StartCoroutine (loadIt());
	}
	/// <summary>
	/// Waits 2 seconds, plays the fill-bar and car animations on loading children 3 and 4, then
	/// hides the loading screen after 4.8 more seconds, 6.8 seconds in all.
	/// </summary>
	IEnumerator loadIt()
	{
		yield return new WaitForSeconds (2f);
		loading.transform.GetChild (3).GetComponent<Animator> ().Play ("fillBarAnim");
		loading.transform.GetChild (4).GetComponent<Animator> ().Play ("carAnim");
		yield return new WaitForSeconds (4.8f);
		loading.gameObject.SetActive (false);
	}
	/// <summary>
	/// Activates only the current level. It copies that level's child 0 pose into the car and into
	/// the first respawn snapshot. Levels 0 to 3 queue the tutorial dialogue and the rest queue the
	/// objective dialogue, each 8 seconds later.
	/// </summary>
	void set_level(){
		for (int i = 0; i < total_levels; i++) {
			if (current_level == i) {
				if (i > 44) {
					respawnCheckerThirdTime = false;
				}	
				practiceLevels [i].SetActive (true);
				obj = practiceLevels [i].transform.GetChild (0);
				position = new Vector3 (obj.transform.position.x, obj.transform.position.y, obj.transform.position.z);
				oldPosition = new Vector3 (obj.transform.position.x, obj.transform.position.y, obj.transform.position.z);
				oldrotation = obj.rotation;
				rotation = obj.rotation;
				car.transform.position = position;
				car.transform.rotation = rotation;
				car.SetActive (true);
				if (current_level > 3) {
					Invoke ("showObjectiveDialogue", 8);
				} else {
					Invoke ("showTutorialDialogue", 8);
				}
			} else {
				practiceLevels [i].SetActive (false);
			}
		}
	}
	/// <summary>
	/// Swaps the live car for the dummy car at the level's completion pose, then grades elapsed
	/// time, which is the limit minus the time remaining.
	/// </summary>
	public void levelCompleteCameraHandler(){
		
		startTimer = false;
		rccCamera.SetActive (false);
		dummyCamera.GetComponent<Camera> ().enabled = true;
		obj = practiceLevels [current_level].transform.GetChild (1).GetChild (0);
		position = new Vector3 (obj.transform.position.x, obj.transform.position.y, obj.transform.position.z);
		rotation = obj.rotation;
		dummyCar.transform.position = position;
		dummyCar.transform.rotation = rotation;
		car.SetActive (false);
		dummyCar.SetActive (true);
		// Drops the fractional seconds. For a non-negative time this equals truncating to an int,
		// e.g. 59.7 becomes 59.
		currentLevelTime = ((int)currentLevelTime / 60) * 60 + (int)(currentLevelTime % 60);
		// Worked case for level 0, base 18 and limit 72. With 60 s left, elapsed is 12, which is
		// at most 18: 3 stars and 50 coins. With 30 s left, elapsed is 42, which is at most 54: 2
		// stars and 40 coins. With 10 s left, elapsed is 62: 1 star and 20 coins.
		if ((totaltime [current_level] * 4 - currentLevelTime) <= totaltime [current_level]) {
			coinsEarned = 50;
			starsCount = 3;
		} else if ((totaltime [current_level] * 4 - currentLevelTime) <= totaltime [current_level] * 3) {
			coinsEarned = 40;
			starsCount = 2;
		} else {
			coinsEarned = 20;
			starsCount = 1;
		}
		// The stars key uses a one-based level number, and it is only overwritten by a better
		// result.
		if (PlayerPrefs.GetInt (MyPlayerPrefs.stars + current_level + 1) < starsCount) {
			PlayerPrefs.SetInt (MyPlayerPrefs.stars + current_level + 1, starsCount);
		}
		PlayerPrefs.SetInt (MyPlayerPrefs.coins, PlayerPrefs.GetInt (MyPlayerPrefs.coins) + coinsEarned);
		StartCoroutine (levelCompleteDialogueshow());
	}
	/// <summary>
	/// After the 6-second cutscene it shows the dialogue, reveals earned stars half a second apart,
	/// then shows elapsed time and starts the coin tally.
	/// </summary>
	IEnumerator levelCompleteDialogueshow(){
		yield return new WaitForSeconds (6f);
		levelCompleteDialogue.SetActive (true);
		cameraRotationHandler.shouldRotate = false;
		for (int i = 0; i < starsCount; i++) {
			yield return new WaitForSeconds (0.5f);
			starsSound.Play ();
			stars [i].SetActive (true);
		}
		yield return new WaitForSeconds (1f);
		levelCompleteTime.text = ToMinuteSeconds ((int)(totaltime [current_level] * 4) - currentLevelTime);
		StartCoroutine (CoinsCounter ());
	}
	/// <summary>
	/// Counts the label up by one every 0.02 s to coinsEarned, so 50 coins take about one second.
	/// It then swaps the coin images and requests an interstitial.
	/// </summary>
	IEnumerator CoinsCounter(){
		yield return new WaitForSeconds (0.02f);
		coinImage.SetActive (true);
		for (int i = 0; i < coinsEarned; i++) {
			coinsSound.Play ();
			yield return new WaitForSeconds (0.02f);
			levelCompleteCoins.text = (i + 1).ToString ();
		}
		coinImage.SetActive (false);
		spareCoinImage.SetActive (true);
		showAds ();
	}
	/// <summary>
	/// Raises the cost before displaying it next to the current balance, then starts the countdown
	/// that ends in failure unless the player pays.
	/// </summary>
	public void RepairMeDialogue(){
		respawnClicked = false;
		coinsToRepair += 10;
		totalCoins.text = PlayerPrefs.GetInt (MyPlayerPrefs.coins).ToString();
		requiredCoins.text = coinsToRepair.ToString ();
		StartCoroutine (RepairTimer ());
	}
	/// <summary>
	/// Unless the "Adds" key is 1, rotates through five placements using a persistent counter mod
	/// 5. For example, count 7 gives 7 % 5 = 2, requests "GamePlay2" and stores 8.
	/// </summary>
	void showAds(){
		if(!displayAdsOnce){
			displayAdsOnce = true;
			if (PlayerPrefs.GetInt ("Adds") != 1) {
				int count = PlayerPrefs.GetInt ("Ads");
				if (count % 5 == 0) {
					MelrovikAds.getInterestitial ("GamePlay");
					count = count + 1;
					PlayerPrefs.SetInt ("Ads", count);
				} else if (count % 5 == 1) {
					MelrovikAds.getInterestitial ("GamePlay1");
					count = count + 1;
					PlayerPrefs.SetInt ("Ads", count);
				} else if (count % 5 == 2) {
					MelrovikAds.getInterestitial ("GamePlay2");
					count = count + 1;
					PlayerPrefs.SetInt ("Ads", count);
				} else if (count % 5 == 3) {
					MelrovikAds.getInterestitial ("GamePlay3");
					count = count + 1;
					PlayerPrefs.SetInt ("Ads", count);
				} else if (count % 5 == 4) {
					MelrovikAds.getInterestitial ("GamePlay4");
					count = count + 1;
					PlayerPrefs.SetInt ("Ads", count);
				}
			}
		}
	}
	/// <summary>
	/// Stops the music, shows the repair panel after 1 s, then drains the fill by 0.4 times the
	/// frame delta every 0.05 s until it reaches 0.
	/// </summary>
	IEnumerator RepairTimer(){
		gpSound.Stop ();
		yield return new WaitForSeconds (1f);
		Controls [21].SetActive (true);
		while (respawnImage.fillAmount != 0.0f) {
			if(!respawnClicked){
				respawnImage.fillAmount -= 0.4f * Time.deltaTime;
				yield return new WaitForSeconds (0.05f);
			}
			else{
				// After a repair the loop exits, and the levelFailHandler call below does nothing
				// because respawnClicked is true.
				StopCoroutine (RepairTimer());
				break;
			}
		}
		levelFailHandler ();
	}
	/// <summary>
	/// Walks the seven slots of the active layout. The slot at offset 3 stays active and only has
	/// its Image hidden, while every other slot is deactivated.
	/// </summary>
	public void hideControls(){
		for (int i = 0; i < 7; i++) {
			if (i == 3) {
				Controls [randomUi + 3].GetComponent<Image> ().enabled = false;
			}
			else if(i+randomUi == 10){
				Controls [randomUi + 3].GetComponent<Image> ().enabled = false;
			}
				else if(i+randomUi == 17){
				Controls [randomUi + 3].GetComponent<Image> ().enabled = false;
			}
			else {
				Controls [randomUi + i].SetActive (false);
			}
		}
	}
	public void DeactivateFreeCam(){
		freeCamera.GetComponent<Camera> ().enabled = false;
		freeCamera.GetComponent<TouchCamera1> ().enabled = false;
	}
	public void ActivateFreeCam(){
		freeCamera.GetComponent<Camera> ().enabled = true;
		freeCamera.GetComponent<TouchCamera1> ().enabled = true;
	}
	/// <summary>
	/// Levels above 3 show all seven slots. Tutorial levels show subsets: level 0 shows offsets 0,
	/// 1, 5 and 6, level 1 adds steering (+3), level 2 adds gear (+2) and level 3 adds both. Each
	/// tutorial level starts its first hint animation once.
	/// </summary>
	public void showControls(){
		if (current_level > 3) {
			for (int i = 0; i < 7; i++) {
				if (i + randomUi == 3) {
					Controls [randomUi + 3].GetComponent<Image> ().enabled = true;
				} else if (i + randomUi == 10) {
					Controls [randomUi + 3].GetComponent<Image> ().enabled = true;
				} else if (i + randomUi == 17) {
					Controls [randomUi + 3].GetComponent<Image> ().enabled = true;
				} else {
					Controls [randomUi + i].SetActive (true);
				}
			}
		}
		else if(current_level == 0){
			if (!animController) {
				animController = true;
				startRaceAnim ();
			}
			Controls [randomUi].SetActive (true);
			Controls [randomUi + 1].SetActive (true);
			Controls [randomUi + 5].SetActive (true);
			Controls [randomUi + 6].SetActive (true);
		}
		else if(current_level == 1)
		{
			if (!animController) {
				animController = true;
				startRaceAnim ();
			}
			Controls [randomUi].SetActive (true);
			Controls [randomUi + 1].SetActive (true);
			Controls [randomUi + 3].SetActive (true);
			Controls [randomUi + 3].GetComponent<Image> ().enabled = true;
			Controls [randomUi + 5].SetActive (true);
			Controls [randomUi + 6].SetActive (true);
		}
		else if(current_level == 2)
		{
			if (!animController) {
				animController = true;
				startGearAnim ();
			}
			Controls [randomUi].SetActive (true);
			Controls [randomUi + 1].SetActive (true);
			Controls [randomUi + 2].SetActive (true);
			Controls [randomUi + 5].SetActive (true);
			Controls [randomUi + 6].SetActive (true);
		}
		else if(current_level == 3)
		{
			if (!animController) {
				animController = true;
				startGearAnim ();
			}
			Controls [randomUi].SetActive (true);
			Controls [randomUi + 1].SetActive (true);
			Controls [randomUi + 2].SetActive (true);
			Controls [randomUi + 3].SetActive (true);
			Controls [randomUi + 3].GetComponent<Image> ().enabled = true;
			Controls [randomUi + 5].SetActive (true);
			Controls [randomUi + 6].SetActive (true);
		}
	}
	public void ReleaseFreeCam(){
		freeCamera.GetComponent<TouchCamera1> ().BoundCam = false;
	}
	public void BoundFreeCam(){
		freeCamera.GetComponent<TouchCamera1> ().BoundCam = true;
	}
	/// <summary>
	/// Each stop* handler rebinds the free camera and ends a hint. On level 1 the race hint leads
	/// to the steering hint. On level 3 it does so only after the gear hint, giving the order gear,
	/// race, steering.
	/// </summary>
	public void stopRaceAnim(){
		BoundFreeCam ();
		Controls[randomUi].transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		Controls [randomUi].GetComponent<Animation> ().enabled = false;
		if (current_level == 1 && !steeringChecker) {
			steeringChecker = true;
			startSteeringAnim ();
		} else if (current_level == 3 && !steeringChecker && gearChecker) {
			steeringChecker = true;
			startSteeringAnim ();
		}
	}
	/// <summary>
	/// On levels 2 and 3, finishing the gear hint starts the race hint once through gearChecker.
	/// </summary>
	public void stopGearAnim(){
		BoundFreeCam ();
		Controls [randomUi + 2].transform.localScale = new Vector3(1f,1f,1f);
		Controls [randomUi + 2].GetComponent<Animation> ().enabled = false;
		Controls [randomUi + 2].GetComponent<Animator> ().enabled = false;
		Controls [randomUi + 2].transform.GetChild (0).GetComponent<Animation> ().enabled = false;
		Controls [randomUi + 2].transform.GetChild (0).GetComponent<Animator> ().enabled = false;
		if (current_level == 3 || current_level == 2) {
			if (!gearChecker) {
				gearChecker = true;
				startRaceAnim ();
			}
		}
	}
	public void stopSteeringAnim(){
		BoundFreeCam ();
		Controls [randomUi + 3].transform.localScale = new Vector3(1f,1f,1f);
		Controls [randomUi + 3].GetComponent<Animation> ().enabled = false;
	}
	public void stopBrakeAnim(){
		BoundFreeCam ();
		Controls[randomUi + 1].transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		Controls [randomUi + 1].GetComponent<Animation> ().enabled = false;
	}
	public void startRaceAnim(){
		Controls [randomUi].GetComponent<Animation> ().enabled = true;
	}
	public void startGearAnim(){
		Controls [randomUi + 2].GetComponent<Animator> ().enabled = true;
		Controls [randomUi + 2].transform.GetChild(0).GetComponent<Animation> ().enabled = true;
		Controls [randomUi + 2].transform.GetChild(0).GetComponent<Animator> ().enabled = true;
		Controls [randomUi + 2].GetComponent<Animation> ().enabled = true;
	}
	public void startBrakeAnim(){
		Controls [randomUi + 1].GetComponent<Animation> ().enabled = true;
	}
	public void startSteeringAnim(){
		Controls [randomUi + 3].GetComponent<Animation> ().enabled = true;
	}
	/// <summary>
	/// Unlocks the next level by storing current_level + 1 only when the stored unlock value is not
	/// already higher.
	/// </summary>
	public void levelCompleteHandler(){
		DeactivateFreeCam ();
		hideControls ();
		levelCompleteCameraHandler ();
		gpSound.Stop ();
		levelCompleteSound.Play ();
		if (current_level >= PlayerPrefs.GetInt (MyPlayerPrefs.levelsUnlocked)) {
			PlayerPrefs.SetInt (MyPlayerPrefs.levelsUnlocked, current_level + 1);
		}
	}
	/// <summary>
	/// Passes this object as the reward callback. incentivizeUsers then runs the same respawn as
	/// the paid repair, including the coin check and deduction.
	/// </summary>
	public void watchVideo(){
		ButtonClickSound.Play ();
		MelrovikAds.showVideoAd (this);
	}

    public void incentivizeUsers()
    {
        respawnAtHitPosition();
    }

	/// <summary>
	/// Runs only when coins cover the repair cost. It deducts the cost, refills the repair bar,
	/// restores the last snapshot pose, restarts the timer and sets respawnClicked, which ends
	/// RepairTimer and blocks levelFailHandler.
	/// </summary>
	public void respawnAtHitPosition(){
		if(PlayerPrefs.GetInt (MyPlayerPrefs.coins) - coinsToRepair >= 0){
			invokeTimer = 0;
            respawnClicked = true;
			// A cameraSwitchCount of 4 means the free camera is the active view, so it is
			// re-enabled.
			if (rccCamera.GetComponent<RCC_Camera> ().cameraSwitchCount == 4) {
				ActivateFreeCam ();
			}
			gameFailed = false;
			PlayerPrefs.SetInt (MyPlayerPrefs.coins, PlayerPrefs.GetInt (MyPlayerPrefs.coins) - coinsToRepair);
			respawnImage.fillAmount = 1.0f;
			startTimer = true;
			rccCamera.SetActive (true);
			frameCounter = 0;
			failCamera.GetComponent<Camera> ().enabled = false;
			showControls ();
			car.GetComponent<RCC_CarControllerV3> ().repairNow = true;
			car.GetComponent<Rigidbody> ().isKinematic = false;
			car.transform.position = oldPosition;
			car.transform.rotation = oldrotation;
			hit = false;
			Controls [21].SetActive (false);
		}
	}
	/// <summary>
	/// Does nothing while a repair is in progress, so a late timer or countdown cannot show the
	/// fail dialogue over a resumed run.
	/// </summary>
	public void levelFailHandler(){
		if (!respawnClicked) {
			Controls [21].SetActive (false);
			hideControls ();
			levelFailDialogue.SetActive (true);
			levelFailSound.Play ();
			cameraRotationHandler1.shouldRotate = false;
			showAds ();
		}
	}
	/// <summary>
	/// Moves the parking target (child 2, child 0) to the next slot's first-child pose. On levels
	/// up to 44 the first call relocates it and the second completes the level. Above 44, the
	/// second call relocates the target to slot 3 and re-arms both flags, so the third call
	/// completes the level.
	/// </summary>
	public void respwanParkingPosition(){
		if (!respawnChecker) {
			respawnChecker = true;
			practiceLevels[current_level].transform.GetChild(2).GetChild(0).transform.position = new Vector3 (
				practiceLevels [current_level].transform.GetChild (2).GetChild (2).GetChild (0).transform.position.x,
				practiceLevels [current_level].transform.GetChild (2).GetChild (2).GetChild (0).transform.position.y,
				practiceLevels [current_level].transform.GetChild (2).GetChild (2).GetChild (0).transform.position.z);
			practiceLevels[current_level].transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
			practiceLevels[current_level].transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
			practiceLevels[current_level].transform.GetChild(2).GetChild(0).transform.rotation = practiceLevels [current_level].transform.GetChild (2).GetChild (2).GetChild (0).transform.rotation;
			car.GetComponent<Rigidbody> ().isKinematic = false;
		} else if (!respawnCheckerThirdTime) {
			respawnChecker = false;
			respwanParkingPositionThirdTime ();
		} else {
			respawnChecker = false;
			levelCompleteHandler ();
		}
	}
	public void respwanParkingPositionThirdTime(){
		if (!respawnChecker) {
			respawnChecker = true;
			respawnCheckerThirdTime = true;
			practiceLevels [current_level].transform.GetChild (2).GetChild (0).transform.position = new Vector3 (
				practiceLevels [current_level].transform.GetChild (2).GetChild (3).GetChild(0).transform.position.x,
				practiceLevels [current_level].transform.GetChild (2).GetChild (3).GetChild(0).transform.position.y,
				practiceLevels [current_level].transform.GetChild (2).GetChild (3).GetChild(0).transform.position.z);
			practiceLevels[current_level].transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
			practiceLevels[current_level].transform.GetChild(2).GetChild(3).gameObject.SetActive(true);
			practiceLevels [current_level].transform.GetChild (2).GetChild (0).transform.rotation = practiceLevels [current_level].transform.GetChild (2).GetChild (3).GetChild (0).transform.rotation;
			car.GetComponent<Rigidbody> ().isKinematic = false;
		}
	}
	/// <summary>
	/// A time scale of 0.00001 nearly freezes play behind the dialogue until OK restores it.
	/// </summary>
	public void showObjectiveDialogue(){
		gpSound.Play ();
		txt.GetComponent <Text>().text = "Park the car in the free slot carefully";
		ObjectiveDialogue.SetActive (true);
		Time.timeScale = 0.00001f;
	}
	public void showTutorialDialogue(){
		gpSound.Play ();
		txt2.GetComponent<Text>().text = "Play this tutorial or skip it to get started playing right now";
		tutorailDialogue.SetActive (true);
		Time.timeScale = 0.00001f;
	}
	/// <summary>
	/// Marks level index 4 as unlocked if it was not already past it, and reloads gameplay at that
	/// first non-tutorial level.
	/// </summary>
	public void skipButtonClicked(){
		Time.timeScale = 1f;
		
		ButtonClickSound.Play ();
		if (PlayerPrefs.GetInt (MyPlayerPrefs.levelsUnlocked) <= 4) {
			PlayerPrefs.SetInt (MyPlayerPrefs.levelsUnlocked, 4);
		}
		MyGameConstants.currentLevel = 4;
		Application.LoadLevel ("GamePlay");
	}
	public void playButtonClicked(){
		ButtonClickSound.Play ();
		tutorailDialogue.SetActive (false);
		startTimer = true;
		showControls ();
		Time.timeScale = 1f;
	}
	public void okButtonClicked(){
		ButtonClickSound.Play ();
		ObjectiveDialogue.SetActive (false);
		startTimer = true;
		showControls ();
		Time.timeScale = 1f;
	}
	public void pauseButtonClicked(){
		ButtonClickSound.Play ();
		hideControls ();
		PauseDialogue.SetActive (true);
		Time.timeScale = 0.00001f;
	}
	public void resumeButtonClicked(){
		ButtonClickSound.Play ();
		PauseDialogue.SetActive (false);
		afterResumeSheet.SetActive (true);
		StartCoroutine (afterResume());
	}
	/// <summary>
	/// WaitForSeconds uses scaled time, and the time scale is still 0.00001, so each 0.00001-second
	/// wait lasts about one real second. This gives a three-step countdown before play resumes.
	/// </summary>
	IEnumerator afterResume(){
		for (int i = 0; i < 3; i++) {
			afterpausetext [i].GetComponent<Text> ().enabled = true;
			yield return new WaitForSeconds (0.00001f);
			afterpausetext [i].GetComponent<Text> ().enabled = false;
		}
		afterResumeSheet.SetActive (false);
		showControls ();
		Time.timeScale = 1f;
	}
	public void restartButtonClicked(){
		Time.timeScale = 1f;
		
		ButtonClickSound.Play ();
		Application.LoadLevel ("GamePlay");
	}
	public void homeButtonClicked(){
		ButtonClickSound.Play ();
		Time.timeScale = 1f;
		Application.LoadLevel ("MainMenu");
	}
	/// <summary>
	/// On the last level, currentLevel is left unchanged, so the same level reloads. Otherwise the
	/// next level index is loaded.
	/// </summary>
	public void nextButtonClicked(){
		ButtonClickSound.Play ();
		levelCompleteDialogue.SetActive (false);
		showControls ();
		car.GetComponent<Rigidbody> ().isKinematic = false;
		if (current_level == (total_levels -1)) {
			car.GetComponent<Rigidbody> ().isKinematic = true;
			Application.LoadLevel ("GamePlay");
		}
		else {
			MyGameConstants.currentLevel = current_level + 1;
			Application.LoadLevel ("GamePlay");
		}
	}
}
