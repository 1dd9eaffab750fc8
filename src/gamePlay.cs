/*
 * Runs one timed truck level. Awake reads the level and truck numbers from PlayerPrefs, activates
 * only the matching truck and level, places the truck at that level's start point and keeps it
 * kinematic. Pressing OK on the objective dialog releases the truck and starts a once-per-second
 * countdown through InvokeRepeating. Pause, fail and resume each switch Time.timeScale, the
 * control panel and the camera's AudioListener together. When the countdown reaches zero, or
 * another script calls GameFail, the fail panel appears. A successful rewarded video, reported
 * through the static AdsSDKManager.RewardedVideo event, gives 30 more seconds and restarts the
 * countdown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class gamePlay : MonoBehaviour{

	/// <summary>
	/// Static fields keep their value across scene loads, so Awake resets this to false to let each
	/// level start its timer once.
	/// </summary>
	public static bool isTimeStarted;


	public int selectedTruckNumber = 1;
	/// <summary>
	/// Replaces the saved level only when isTestingModeOn is set; it is 1-based like the saved
	/// value.
	/// </summary>
	public int levelNumber = 2;
	public GameObject[] startPoints;
	public GameObject[] Levels;
	public GameObject[] trucks;
	/// <summary>
	/// Seconds allowed per level, read at the level number minus one.
	/// </summary>
	public float[] levelTimings;

	public GameObject PuaseDailogue;
	public GameObject GamePlayControls;
	public GameObject Levelfail;
	public GameObject objectiveDialogue;

	public GameObject mainCamera;
	public GameObject watchVideo;

	public Text timeBarText;
	public Text objectiveText;

	/// <summary>
	/// Counts down by one on each timeChekker call; Awake and WatchVideoSuccess overwrite it.
	/// </summary>
	public float currentLevelTime = 300;
	int currentLevel;

	public bool isTestingModeOn = false;


	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps the static event from calling a
	/// disabled or destroyed instance.
	/// </summary>
	void OnEnable()
	{
		DorvaRa.AdsSDKManager.RewardedVideo += RewardedVideoResult;
	}
	void OnDisable()
	{
		DorvaRa.AdsSDKManager.RewardedVideo -= RewardedVideoResult;
	}
	void RewardedVideoResult(DorvaRa.VideoResult result)
	{
		if (result == DorvaRa.VideoResult.success)
			WatchVideoSuccess ();
	}
	void Awake()
	{
		isTimeStarted = false;
		// Both saved values are 1-based; forestLevelNumber is written by levelSelectionScript when
		// a level is tapped.
		currentLevel = PlayerPrefs.GetInt("forestLevelNumber", 1);
		selectedTruckNumber = PlayerPrefs.GetInt("SelectedTruck", 1);


		mainCamera.GetComponent<AudioListener> ().enabled = true;
		if(isTestingModeOn)
		{
			currentLevel  = levelNumber;
		}


		GamePlayControls.SetActive (false);
		objectiveDialogue.SetActive (true);
		// Only the truck at selectedTruckNumber - 1 stays active (SelectedTruck 2 keeps
		// trucks[1]). It stays kinematic until okButtonClicked releases it.
		for(int i =0;i<trucks.Length;i++)
		{
			if(i == selectedTruckNumber - 1)
			{
				trucks[i].SetActive (true);
				trucks [i].GetComponent<Rigidbody> ().isKinematic = true;
			}
			else
				trucks[i].SetActive (false);
		}
		Debug.Log ("current level number "+currentLevel);
		// Level 3 reads levelTimings[2] and startPoints[2]; a saved number of 0 or past the array
		// ends throws IndexOutOfRangeException here.
		currentLevelTime = levelTimings[currentLevel - 1];
		trucks [selectedTruckNumber - 1].transform.position = startPoints [currentLevel - 1].transform.position;
		trucks [selectedTruckNumber - 1].transform.eulerAngles = startPoints [currentLevel - 1].transform.eulerAngles;
		for(int i =0;i<Levels.Length;i++)
		{
			if(i == currentLevel - 1)
				Levels[i].SetActive(true);
			else
				Levels[i].SetActive(false);
		}
		// Hidden at start; only the timeout branch of timeChekker shows it.
		watchVideo.SetActive (false);
		SoundManager.PlaySound (SoundManager.NameOfSounds.GamePlay);
	}
	void Update()
	{
		// Time.timeScale is reset before leaving, because a paused or failed level leaves it at 0
		// and the value carries into the next scene.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log("Escape button pressed and game is quit ");
			Time.timeScale = 1;
			SceneManager.LoadScene("TruckSelection");
		}

	}
	/// <summary>
	/// Hides the controls, mutes the listener, asks for an interstitial when an AdsSDKManager is in
	/// the scene, and sets timeScale to 0 last.
	/// </summary>
	public void puaseButtonClicked()
	{
		trucks [selectedTruckNumber - 1].GetComponent<Rigidbody> ().isKinematic = true;
		SoundManager.PlaySound (SoundManager.NameOfSounds.Button);
		GamePlayControls.SetActive (false);
		PuaseDailogue.SetActive (true);

		mainCamera.GetComponent<AudioListener> ().enabled = false;
		DorvaRa.AdsSDKManager _AdsSDKManager = GameObject.FindObjectOfType<DorvaRa.AdsSDKManager> ();
		if (_AdsSDKManager != null)
			_AdsSDKManager.ShowAdd ();
		Time.timeScale = 0;
		
	}
	/// <summary>
	/// InvokeRepeating runs this once a second on scaled time, so the countdown halts while
	/// timeScale is 0. The label shows the value before the post-decrement: with 300 left it reads
	/// 05:00 and the next call sees 299. At zero or below it shows 00:00, offers the video and
	/// fails the level.
	/// </summary>
	public void timeChekker()
	{
		if (currentLevelTime <= 0)
		{
			
			timeBarText.text = FormatSeconds (0);
			// Only a timeout offers the rewarded video; failures that other scripts report through
			// GameFail leave it hidden.
			watchVideo.SetActive (true);
			GameFail ();
			
		}
		else
			timeBarText.text = FormatSeconds (currentLevelTime--);

	}
	public void GameFail()
	{
		SoundManager.PlaySound (SoundManager.NameOfSounds.LevelFail); 
		trucks [selectedTruckNumber - 1].GetComponent<Rigidbody> ().isKinematic = true;
		// Stops the countdown so later ticks cannot call GameFail again.
		CancelInvoke ("timeChekker");
		Levelfail.SetActive (true);
		GamePlayControls.SetActive (false);
		DorvaRa.AdsSDKManager _AdsSDKManager = GameObject.FindObjectOfType<DorvaRa.AdsSDKManager> ();
		if (_AdsSDKManager != null)
			_AdsSDKManager.ShowAdd ();
		mainCamera.GetComponent<AudioListener> ().enabled = false;
		Time.timeScale = 0;
	}
	/// <summary>
	/// Undoes GameFail. CancelInvoke comes before InvokeRepeating so two countdowns never run at
	/// once, and the zero first delay shows 00:30 at once.
	/// </summary>
	void WatchVideoSuccess()
	{
		mainCamera.GetComponent<AudioListener> ().enabled = true;
		CancelInvoke ("timeChekker");
		Levelfail.SetActive (false);
		GamePlayControls.SetActive (true);
		Time.timeScale = 1;
		currentLevelTime = 30;
		InvokeRepeating ("timeChekker", 0, 1);
		watchVideo.SetActive (false);
		trucks [selectedTruckNumber - 1].GetComponent<Rigidbody> ().isKinematic = false;

	}


	#region UIButtonsAndHelper
	/// <summary>
	/// Undoes puaseButtonClicked; the countdown continues from its paused value once timeScale is 1
	/// again.
	/// </summary>
	public void ResumeButtonClicked()
	{
		Time.timeScale = 1;
		SoundManager.PlaySound (SoundManager.NameOfSounds.Button);
		GamePlayControls.SetActive (true);
		PuaseDailogue.SetActive (false);

		mainCamera.GetComponent<AudioListener> ().enabled = true;
		trucks [selectedTruckNumber - 1].GetComponent<Rigidbody> ().isKinematic = false;

	}

	/// <summary>
	/// restart and Next both load GameConstant.sceneToLoad, which level selection sets.
	/// </summary>
	public void restart()
	{
		Time.timeScale = 1;
		SoundManager.PlaySound (SoundManager.NameOfSounds.Button);
		SceneManager.LoadScene (GameConstant.sceneToLoad);
		
	}

	public void Home()
	{
		Time.timeScale = 1;
		SoundManager.PlaySound (SoundManager.NameOfSounds.Button);
		DorvaRa.AdsSDKManager _AdsSDKManager = GameObject.FindObjectOfType<DorvaRa.AdsSDKManager> ();
		if (_AdsSDKManager != null)
			_AdsSDKManager.ShowAdd ();
		SceneManager.LoadScene ("MainMenu");
	}
	public void Next()
	{
		Time.timeScale = 1;
		SoundManager.PlaySound (SoundManager.NameOfSounds.Button);
		SceneManager.LoadScene (GameConstant.sceneToLoad);
	}

	/// <summary>
	/// Works in hundredths of a second and truncates fractions: 125.7 gives t 12570, minutes 12570
	/// / 6000 = 2, seconds (12570 % 6000) / 100 = 5, so the text is "02:05".
	/// </summary>
	private string FormatSeconds (float elapsed)
	{
		int t = (int) (elapsed * 100.0f);
		int minutes = t / (60 * 100);
		int seconds = (t % (60 * 100)) / 100;
		return string.Format("{0:00}:{1:00}", minutes, seconds);
	}
	public void okButtonClicked()
	{
		Time.timeScale = 1;
		SoundManager.PlaySound (SoundManager.NameOfSounds.Button);
		objectiveDialogue.SetActive (false);
		GamePlayControls.SetActive (true);
		// The guard starts the countdown only once per scene, even if OK is pressed again.
		if (!isTimeStarted) {
			isTimeStarted = true;
			InvokeRepeating ("timeChekker", 0, 1);
		}
		trucks [selectedTruckNumber - 1].GetComponent<Rigidbody> ().isKinematic = false;

	}
	/// <summary>
	/// Only asks for the video; extra time is given later, in RewardedVideoResult, when the manager
	/// reports success.
	/// </summary>
	public void WatchVideoToHavetime()
	{
		SoundManager.PlaySound (SoundManager.NameOfSounds.Button);
		DorvaRa.AdsSDKManager _AdsSDKManager = GameObject.FindObjectOfType<DorvaRa.AdsSDKManager> ();
		if (_AdsSDKManager != null)
			_AdsSDKManager.showRewardVideo ();
	}

	IEnumerator disableAudioListener(float delay)
	{
		// WaitForSeconds counts scaled time, so this wait halts while the game is paused.
		yield return new WaitForSeconds (delay);
		mainCamera.GetComponent<AudioListener> ().enabled = false;

	}

	#endregion


}
