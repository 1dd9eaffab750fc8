/*
 * Entry menu. It resets Time.timeScale to 1, shows a top banner when an AdsSDKManager exists and
 * plays the menu sound. The play and Trucks buttons record the chosen path in
 * GameConstant.isTruckButtonClicked before loading level selection or truck selection, and Escape
 * quits the application.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class mainMenuScript : MonoBehaviour {

    public GameObject Loading;



    void Awake()
    {
        // timeScale is global and survives scene loads, so a level left paused would otherwise
        // keep the menu frozen.
        Time.timeScale = 1;

        Loading.SetActive(false);
    }

    void Start()
    {
        DorvaRa.AdsSDKManager _AdsSDKManager = FindObjectOfType<DorvaRa.AdsSDKManager>();
        if (_AdsSDKManager != null)
            _AdsSDKManager.showBanner(GoogleMobileAds.Api.AdPosition.Top);
        
        SoundManager.PlaySound(SoundManager.NameOfSounds.MainMenu);

    }

    public void play()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
            Loading.SetActive(true);

        // Set false on this path and true in Trucks, so the scenes that follow can tell which
        // button led there.
        GameConstant.isTruckButtonClicked = false;
            SceneManager.LoadScene("LevelSelection");
        

    }

 
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("Escape button pressed and game is quit ");
            Application.Quit();
           

        }

    }
  
	public void Trucks() 
	{
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        Loading.SetActive(true);

        GameConstant.isTruckButtonClicked = true;
        SceneManager.LoadScene("TruckSelection");
    }


    /// <summary>
    /// Waits delay seconds in scaled time, then requests an interstitial when a manager is present.
    /// </summary>
    IEnumerator showAd(float delay)
    {
        yield return new WaitForSeconds(delay);
            DorvaRa.AdsSDKManager _AdsSDKManager = FindObjectOfType<DorvaRa.AdsSDKManager>();
        if (_AdsSDKManager != null)
            _AdsSDKManager.ShowAdd();
    }

    IEnumerator playmainMenu(float delay)
    {
        yield return new WaitForSeconds(delay);
        SoundManager.PlaySound(SoundManager.NameOfSounds.MainMenu);
    }

    public void moreApps()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        // Opens a fixed store listing with the platform's default URL handler.
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Developer&hl=en");
    }

}
