/*
 * Runs a truck-selection screen where left and right buttons move an index through the trucks
 * array with wraparound, show only that truck, fill four stat bars from parallel arrays and swap
 * between a buy dialogue and a play button by lock state. Unlock flags and cash are kept in
 * PlayerPrefs under "Truck1" to "TruckN" (1-based) and "Cash". Buying spends cash, writes the
 * unlock key and reloads the flags, while a successful rewarded video adds cash. Selecting saves
 * the 1-based index as "SelectedTruck" and loads a scene chosen through GameConstant.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class truckSelection : MonoBehaviour
{
    /// <summary>
    /// The length of trucks sets the cycle, and speed, brake, acceleration, stability, cost and
    /// lockStatus are read at the same index, so each needs at least as many entries.
    /// </summary>
    public GameObject[] trucks;
    public int selectedTruck;

    public Image speedBar, brakeBar, AccelerationBar, stabilityBar;
    public float[] speed;
    public float[] brake;
    public float[] acceleration;
    public float[] stability;

    public GameObject Loading;

    public Text CashText;
    public GameObject BuyDialogue;
    public GameObject BuyButton, PlayButton;
    public Text CostText;
    public int[] cost;
    /// <summary>
    /// checkLockStatus rewrites this from PlayerPrefs, and true means the truck must be bought
    /// before the play button appears.
    /// </summary>
    public bool[] lockStatus;

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable means results only arrive while this
        // screen is enabled.
        DorvaRa.AdsSDKManager.RewardedVideo += RewardedVideoResult;
    }

    void OnDisable()
    {
        DorvaRa.AdsSDKManager.RewardedVideo -= RewardedVideoResult;
    }

    void RewardedVideoResult(DorvaRa.VideoResult result)
    {
        // Results other than success give no reward.
        if (result == DorvaRa.VideoResult.success)
            OnWatchVideoSuccessfulFunction();
    }

    // Start is called before the first frame update
    void Start()
    {
        Loading.SetActive(false);
        // Lock flags must be loaded before the first display, because showSelectedTruck reads
        // lockStatus to pick between the buy dialogue and the play button.
        checkLockStatus();
        showSelectedTruck(selectedTruck);
        UpdateCashBar();

        SoundManager.PlaySound(SoundManager.NameOfSounds.MainMenu);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("Escape button pressed and game is quit ");
            SceneManager.LoadScene("LevelSelection");
        }
    }

    public void LeftButtonClicked()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        selectedTruck--;
        // With 4 trucks, pressing left at index 0 gives -1, which wraps to 3.
        if (selectedTruck < 0)
        {
            selectedTruck = trucks.Length - 1;
        }

        showSelectedTruck(selectedTruck);
    }

    public void SelectButtonClicked()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        Loading.SetActive(true);
        // Both branches save selectedTruck + 1, so index 2 is stored as 3, and only the
        // destination scene differs.
        if (GameConstant.isTruckButtonClicked)
        {
            PlayerPrefs.SetInt("SelectedTruck", selectedTruck + 1);
            SceneManager.LoadScene("LevelSelection");
        }
        else
        {
            PlayerPrefs.SetInt("SelectedTruck", selectedTruck + 1);
            
            SceneManager.LoadScene(GameConstant.sceneToLoad);

        }
    }

    public void Home()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        SceneManager.LoadScene("LevelSelection");
    }

    public void RightButtonClicked()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        selectedTruck++;
        if (selectedTruck == trucks.Length)
        {
            selectedTruck = 0;
        }

        showSelectedTruck(selectedTruck);
    }

    void showSelectedTruck(int index)
    {
        for (int i = 0; i < trucks.Length; i++)
        {
            if (i == index)
            {
                trucks[i].SetActive(true);
                if (lockStatus[i])
                {
                    // showBuyDialogue prices by the selectedTruck field, which every caller passes
                    // as index.
                    showBuyDialogue();
                }
                else
                {
                    hideBuyDialogue();
                }
            }
            else
            {
                trucks[i].SetActive(false);
            }
        }

        // Stat bars update for locked trucks too.
        SetStates(index);
    }


    public void SetStates(int i)
    {
        // Image.fillAmount is clamped to 0..1, so these stats are fractions of a full bar.
        speedBar.fillAmount = speed[i];
        AccelerationBar.fillAmount = acceleration[i];
        brakeBar.fillAmount = brake[i];
        stabilityBar.fillAmount = stability[i];
    }

    void checkLockStatus()
    {
        // Truck1 is written as unlocked on every call, so index 0 is always playable.
        PlayerPrefs.SetInt("Truck1", 1);
        int unLock = 0;
        for (int i = 0; i < trucks.Length; i++)
        {
            // A missing key reads as 0, and only an exact 1 unlocks, so trucks never bought stay
            // locked.
            unLock = PlayerPrefs.GetInt("Truck" + (i + 1), 0);
            if (unLock == 1)
            {
                lockStatus[i] = false;
            }
            else
            {
                lockStatus[i] = true;
            }
        }
    }

    public void BuyButtonClicked()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        int coins = PlayerPrefs.GetInt("Cash", 0);
        int cost = this.cost[selectedTruck];

        // When cash is short, nothing changes and no message is shown.
        if (coins >= cost)
        {
            coins = coins - cost;
            PlayerPrefs.SetInt("Truck" + (selectedTruck + 1), 1);
            PlayerPrefs.SetInt("Cash", coins);
            UpdateCashBar();
            // Flags are reloaded so lockStatus includes the purchase before the play button is
            // shown.
            checkLockStatus();
            hideBuyDialogue();
        }
    }

    void UpdateCashBar()
    {
        CashText.text = PlayerPrefs.GetInt("Cash", 0).ToString() + "$";
    }

    void showBuyDialogue()
    {
        CostText.text = cost[selectedTruck].ToString() + "$";
        BuyButton.SetActive(true);
        BuyDialogue.SetActive(true);
        PlayButton.SetActive(false);
    }

    void hideBuyDialogue()
    {
        BuyButton.SetActive(false);
        BuyDialogue.SetActive(false);
        PlayButton.SetActive(true);
    }

    public void WatchVideoClicked()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        // The manager is looked up at click time, and without one in the scene the click only
        // plays a sound.
        DorvaRa.AdsSDKManager _AdsSDKManager = FindObjectOfType<DorvaRa.AdsSDKManager>();
        if (_AdsSDKManager != null)
            _AdsSDKManager.showRewardVideo();
    }

   

    private void OnWatchVideoSuccessfulFunction()
    {
        int coins = PlayerPrefs.GetInt("Cash", 0);
        // A balance of 150 becomes 350.
        coins += 200;
        PlayerPrefs.SetInt("Cash", coins);
        UpdateCashBar();
 
    }

    IEnumerator showAd(float delay)
    {
        yield return new WaitForSeconds(delay);
    }
}
