/*
 * Drives the menu scene. On enable it resets time scale and driving mode, subscribes to menu,
 * mode, level and weapon selection events, and either starts gameplay or shows the main menu,
 * depending on static flags in GameConstants. Each handler switches which panels are active,
 * moving from main menu to mode selection, to a level selection group, to weapon selection, and
 * back again. Banner and interstitial calls go through ConsoliGSSUtills, and OnDisable removes
 * every subscription that OnEnable added.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{

    public GameObject mainMenu, gpManager, gpUiManager;
    private bool bannerNotVisible;

    public GameObject[] levelSelection;
    public GameObject levelSelectionMainObject;
    public GameObject weaponSelection;
    public GameObject ModeSelection;
    public GameObject rateUsDialogue, aboutUsDialogue, settingsDialogue, storeDialogue;
    public GameObject camera;

    private void OnEnable()
    {
        Time.timeScale = 1f;
        GameConstants.isDrivingMode = false; 
        MainMenuHandler.ShowRateUsDialog += ShowRateUsDialog;
        MainMenuHandler.ShowAboutUsDialog += ShowAboutUsDialog;
        MainMenuHandler.ShowSettingsDialog += ShowSettingsDialog;
        MainMenuHandler.ShowStoreDialog += ShowStoreDialog;
        MainMenuHandler.OnPlayClicked += OnPlayClicked;


        WeaponSelection.OnBackPressed += OnBackPressed;
        ModeSelectionHandler.OnBackButtonPressed += OnBackButtonPressed;
        ModeSelectionHandler.OnModeCardPressed += OnModeCardPressed;
        LevelSelectionScript.OnBackPressed += OnBackToModeSelectionPressed;
        LevelSelectionScript.OnOpenWeaponSelection += OnOpenWeaponSelection;

        // takeToMm forces the menu even when PlayLevel is set.
        if (GameConstants.PlayLevel && !GameConstants.takeToMm)      // Playing Level
        {
            SetGame();
        }
        else
        {
            SetMm();
        }
    }

    private void OnDisable()
    {
        MainMenuHandler.ShowRateUsDialog -= ShowRateUsDialog;
        MainMenuHandler.ShowAboutUsDialog -= ShowAboutUsDialog;
        MainMenuHandler.ShowSettingsDialog -= ShowSettingsDialog;
        MainMenuHandler.ShowStoreDialog -= ShowStoreDialog;
        MainMenuHandler.OnPlayClicked -= OnPlayClicked;

        WeaponSelection.OnBackPressed -= OnBackPressed;
        ModeSelectionHandler.OnBackButtonPressed -= OnBackButtonPressed;
        ModeSelectionHandler.OnModeCardPressed -= OnModeCardPressed;

        LevelSelectionScript.OnBackPressed -= OnBackToModeSelectionPressed;
        LevelSelectionScript.OnOpenWeaponSelection -= OnOpenWeaponSelection;
    }

    void SetGame()
    {
        camera.SetActive(false);
        HideBanner();
        // Clearing PlayLevel sends a later enable of this object to the menu unless the flag is
        // set again.
        GameConstants.PlayLevel = false;
        gpUiManager.SetActive(true);
        gpManager.SetActive(true);
    }

    void SetMm()
    {
        camera.SetActive(true);
        // If the flag is still false, it is set here and the banner is delayed five seconds; later
        // menu entries show the banner and the back-to-home ad at once.
        if (GameConstants.gameJustStarted)
        {
            Debug.Log("Banner Showing Directly");
            ConsoliGSSUtills.showBanner();
            ShowBackToHomeAd();
        }
        else
        {
            GameConstants.gameJustStarted = true;
            StartCoroutine(ShowBanner());
        }
        GameConstants.takeToMm = false;
        mainMenu.SetActive(true);
    }

    IEnumerator ShowBanner()
    {
        yield return new WaitForSeconds(5);
        // If HideBanner runs during the five-second wait, bannerNotVisible is set and the delayed
        // banner is skipped.
        if (!bannerNotVisible)
        {
            ConsoliGSSUtills.showBanner();
        }
        Debug.Log("Banner Showing Through Co-Rountine");
    }

     void HideBanner()
    {
        bannerNotVisible = true;
        ConsoliGSSUtills.hideBanner();
    }


    void ShowBackToHomeAd()
    {
        ConsoliGSSUtills.showAd(1);
        ConsoliAds.Instance.LogScreen("Back To home Ad Shown");
    }

    void OnBackPressed()
    {
        levelSelectionMainObject.SetActive(true);
        // Reopens the level group that matches currentLevel: levels below 5 use group 0, 5 to 9
        // use group 1, and 10 and above use group 2, so level 7 reopens group 1.
        if (GameConstants.currentLevel < 5)
        {
            levelSelection[0].SetActive(true);
        }
        else if (GameConstants.currentLevel < 10)
        {
            levelSelection[1].SetActive(true);
        }
        else
        {
            levelSelection[2].SetActive(true);
        }
        weaponSelection.SetActive(false);
    }

    void OnBackButtonPressed()
    {
        SoundManager.instance.SetSelectionScreenMusic(false);
        mainMenu.SetActive(true);
        ModeSelection.SetActive(false);
        ShowBackToHomeAd();
    }


    void OnModeCardPressed(int selectionNumber)
    {
        levelSelectionMainObject.SetActive(true);
        // selectionNumber indexes levelSelection directly, so it must lie within the array.
        levelSelection[selectionNumber].SetActive(true);
        ModeSelection.SetActive(false);
    }

   void OnBackToModeSelectionPressed()
    {
        ModeSelection.SetActive(true);
        levelSelectionMainObject.SetActive(false);
        // Every level group is turned off, whichever one was open.
        for (int i = 0; i < levelSelection.Length; i++)
        {
            levelSelection[i].SetActive(false);
        }
    }
    
    void OnOpenWeaponSelection()
    {
        weaponSelection.SetActive(true);
        levelSelectionMainObject.SetActive(false);
        for (int i = 0; i < levelSelection.Length; i++)
        {
            levelSelection[i].SetActive(false);
        }
    }

    void ShowRateUsDialog()
    {
        rateUsDialogue.SetActive(true);
    }

    void ShowAboutUsDialog()
    {
        aboutUsDialogue.SetActive(true);
    }

    void ShowSettingsDialog()
    {
        settingsDialogue.SetActive(true);
    }

    void ShowStoreDialog()
    {
        storeDialogue.SetActive(true);
    }

    /// <summary>
    /// Swaps main menu music for selection music before opening mode selection.
    /// </summary>
    void OnPlayClicked()
    {
        SoundManager.instance.SetMainMenuMusic(false);
        SoundManager.instance.SetSelectionScreenMusic(true);
        ModeSelection.SetActive(true);
        mainMenu.SetActive(false);
    }


}
