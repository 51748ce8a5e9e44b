/*
 * Runs the main menu: it pulses the title and play button, keeps the wallet text current, and
 * moves between the menu, player, mission and level selection panels. Forward handlers go one
 * panel deeper. OnBackBtnPressed goes one panel back and shows the loading panel, which
 * loadingDisableWait hides two seconds later while Update fills its bar. menuBtns stay hidden
 * while an overlay screen is open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public GameObject menuBG;
    public GameObject loadingPanel;
    public GameObject exitScreen;
    public GameObject MissionSelectionScreen;
    public GameObject LevelSelectionScreen;
    public GameObject PlayerSelectionScreen;
    public GameObject title;
    public GameObject playBtn;
    public Image loadingBar;
    public Text loadingText;
    public AudioSource BGMusic;
    public AudioSource ButtonClickSound;
    public GameObject[] menuBtns;
    public Text Wallet;
    public GameObject Mission1, Mission2, Mission3, Mission4;


    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(loadingDisableWait());
        // Restores normal time in case the previous scene left it paused; WaitForSeconds uses
        // scaled time, so at zero the loading panel would never hide.
        Time.timeScale = 1;

        // Writes P1 as 1 each time the menu starts, whatever value was stored before.
        PlayerPrefs.SetInt("P1", 1);

        Debug.LogError("mission: " + GameData.GetCurrentMission());

        // Each axis grows to 1.2 over 0.5 s and back again, so the title pulses once a second; the
        // play button below does the same.
        LeanTween.scaleX(title, 1.2f, 0.5f).setLoopPingPong();
        LeanTween.scaleY(title, 1.2f, 0.5f).setLoopPingPong();

        LeanTween.scaleX(playBtn, 1.2f, 0.5f).setLoopPingPong();
        LeanTween.scaleY(playBtn, 1.2f, 0.5f).setLoopPingPong();
    }

    // Update is called once per frame
    void Update()
    {
        Wallet.text = "$ " + GameData.GetRewardCoin();



        if (loadingPanel.activeInHierarchy)
        {
            if (loadingBar.fillAmount <= 1)
            {
                // At 0.5 per second the bar goes from 0 to full in two seconds, matching the wait
                // in loadingDisableWait; fillAmount is clamped at 1, so the text stops at 100%.
                loadingBar.fillAmount += Time.deltaTime * 0.5f;
            }

            loadingText.text = (int)(loadingBar.fillAmount * 100) + "%";
        }
    }


    public void OnPlayBtnPressed()
    {

        ButtonClickSound.Play();

        MenuBtnsEnable(false);
        menuBG.SetActive(false);
        PlayerSelectionScreen.SetActive(true);
    }

    public void OnBackBtnPressed(string panel)
    {
        ButtonClickSound.Play();

        loadingPanel.SetActive(true);
        // Each press starts its own two-second timer, so a timer still running from an earlier
        // press can hide the panel sooner.
        StartCoroutine(loadingDisableWait());

        // Any panel name other than these three only shows the loading panel.
        if (panel == "PlayerSelection")
        {
            PlayerSelectionScreen.SetActive(false);
            MenuBtnsEnable(true);
            menuBG.SetActive(true);
        }
        else if (panel == "MissionSelection")
        {
            MissionSelectionScreen.SetActive(false);
            PlayerSelectionScreen.SetActive(true);
        }
        else if (panel == "LevelSelection")
        {
            LevelSelectionScreen.SetActive(false);
            MissionSelectionScreen.SetActive(true);
        }
    }

    IEnumerator loadingDisableWait()
    {
        yield return new WaitForSeconds(2f);

        // Resets the bar so the next time the panel shows, it counts up from 0%.
        loadingBar.fillAmount = 0;
        loadingPanel.SetActive(false);
    }

    public void OnExitPressed()
    {
        ButtonClickSound.Play();

        MenuBtnsEnable(false);
        exitScreen.SetActive(true);
    }

    public void OnExitYes()
    {
        Application.Quit();
    }

    public void OnExitNo()
    {
        exitScreen.SetActive(false);
        MenuBtnsEnable(true);
    }

    public void OnRateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + AdIds.PackageName);
    }

    public void MoreApps()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=FenvaRen");
    }

    public void MenuBtnsEnable(bool value)
    {
        foreach (GameObject g in menuBtns)
        {
            g.SetActive(value);
        }
    }

    /// <summary>
    /// Stores the choice in Constants.selectedMission, then shows only the matching MissionN object
    /// on the level screen; values outside 1 to 4 leave all four hidden.
    /// </summary>
    public void OnMissionPressed(int value)
    {
        Constants.selectedMission = value;
        LevelSelectionScreen.SetActive(true);
        MissionSelectionScreen.SetActive(false);
        Mission1.SetActive(false);
        Mission2.SetActive(false);
        Mission3.SetActive(false);
        Mission4.SetActive(false);

        if(value == 1)
        {
            Mission1.SetActive(true);
        }
        else if (value == 2)
        {
            Mission2.SetActive(true);
        }
        else if (value == 3)
        {
            Mission3.SetActive(true);
        }
        else if (value == 4)
        {
            Mission4.SetActive(true);
        }

    }
}
