/*
 * Builds the level selection screen from the ForestLevelUnlocked count in PlayerPrefs, marks the
 * tapped level and requests an interstitial five seconds after opening. Tapping a level writes
 * forestLevelNumber, which gamePlay reads in Awake, and sets GameConstant.sceneToLoad, which the
 * play button then loads. Pressing play before tapping a level loads whatever sceneToLoad already
 * holds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class levelSelectionScript : MonoBehaviour {

    public GameObject[] forestLevels;
    public GameObject[] forestSelectedLevel;
    public GameObject forestLevel;


    public GameObject Loading;


    int totalUnlockedLevel;


    void Awake()
    {
        Loading.SetActive(false);
        InactiveAllButtons();
        // Defaults to 1. With 3 unlocked, forestLevels[0] to [2] are turned off and the rest stay
        // on. The Length bound keeps a saved count larger than the array from throwing.
        totalUnlockedLevel = PlayerPrefs.GetInt("ForestLevelUnlocked", 1);
        
        for (int i = 0; i < totalUnlockedLevel && i < forestLevels.Length; i++)
        {
            forestLevels[i].SetActive(false);
            

        }

        ForestLevelClicked();
        // The wait counts scaled time; the ad is requested only when an AdsSDKManager is in the
        // scene.
        StartCoroutine(showAd(5f));
        SoundManager.PlaySound(SoundManager.NameOfSounds.MainMenu);



       
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("Escape button pressed and game is quit ");
            SceneManager.LoadScene("MainMenu");
        }

    }


    /// <summary>
    /// Sets a known starting state: every forestLevels entry on, every selection marker off and the
    /// panel hidden. Awake calls it before applying the unlock count.
    /// </summary>
    void InactiveAllButtons()
    {
        for (int i = 0; i < forestLevels.Length; i++)
        {
            forestLevels[i].SetActive(true);
        }

        for (int i = 0; i < forestSelectedLevel.Length; i++)
        {
            forestSelectedLevel[i].SetActive(false);
        }

        forestLevel.SetActive(false);

    }

    public void ForestLevelClicked()
    {
        forestLevel.SetActive(true);
    }
    public void BackToModeSelection()
    {
        forestLevel.SetActive(false);
    }

    /// <summary>
    /// index is 1-based: index 2 turns on forestSelectedLevel[1] and turns off every other marker,
    /// so at most one marker shows.
    /// </summary>
    public void forestLevelClicked(int index)
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);

        PlayerPrefs.SetInt("forestLevelNumber", index);


        GameConstant.sceneToLoad = "GamePlayForest";

        for (int i = 0; i < forestSelectedLevel.Length; i++)
		{
            if (i == index - 1)
            {
                forestSelectedLevel[i].SetActive(true);
               
            }
			else
            {
                forestSelectedLevel[i].SetActive(false);
                
            }
				

		}
	}

	public void Home()
	{
		SoundManager.PlaySound (SoundManager.NameOfSounds.Button);
		SceneManager.LoadScene("MainMenu");
	}

    /// <summary>
    /// Shows the loading panel, then loads the scene stored in GameConstant.sceneToLoad.
    /// </summary>
    public void playuttonlicked()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        Loading.SetActive(true);

        if (GameConstant.isTruckButtonClicked)
        {
            SceneManager.LoadScene(GameConstant.sceneToLoad);

        }
        else
        {

            SceneManager.LoadScene(GameConstant.sceneToLoad);
        }
        
    }
    IEnumerator showAd(float delay)
    {
        yield return new WaitForSeconds(delay);
            DorvaRa.AdsSDKManager _AdsSDKManager = FindObjectOfType<DorvaRa.AdsSDKManager>();
        if (_AdsSDKManager != null)
            _AdsSDKManager.ShowAdd();
    }
}
