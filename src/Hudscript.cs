/*
 * Runs the in-level HUD. It finds the chosen character's animator and drives it from the attack,
 * lift and throw buttons, counts down the level timer, and shows the pause, complete, failed and
 * time-up screens. HealthController calls UpdateHealthBar and LevelFailed, and sets isLevelEnd.
 * LevelSpawner sets totalTime and levelReward in its Awake, before Start here runs. Lifting and
 * throwing act on CarLift.carToBeLifted, so a car must be in reach before OnLiftingPressed.
 * LevelComplete also moves the saved level and mission unlocks forward through GameData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using System;
using Heyzap;


public class Hudscript : MonoBehaviour
{
    public float totalTime = 100;
    public float totalHealth_player = 100;
    CarLift carLift;
    public GameObject pauseScreen;
    public GameObject levelFailedScreen;
    public GameObject levelCompleteScreen;
    public GameObject timesUpScreen;
 
    public AudioSource completeSound;
    public AudioSource failedSound;
    public AudioSource rewardSound;
    public AudioSource hitSound;
    public AudioSource clockTickingSound;
    public AudioSource heartBeatSound;
    public AudioSource buttonClickedSound;
    public AudioSource gameplaySound;

    public GameObject gameplayUI;
    public GameObject controlFreakUI;

    Animator anim;
    [HideInInspector]
    public GameObject Player;


    public Image PlayerHealthBar;
    public Image timeBar;
    public float remTime;
    public Text No_of_enemies;

    public int reward;
    public int levelReward; //reward received after completing a level

    public bool specialAttackPressed;

    public GameObject LiftBtn;
    public GameObject ThrowBtn;
    public GameObject kickBtn;
    public GameObject punchBtn;
    public bool carIsLifted;

    bool isPaused;
    public bool isLevelEnd;
    // Start is called before the first frame update
    void Start()
    {
        // Reset here because Paused sets the time scale to 0, and a scene can be reloaded from the
        // pause screen.
        Time.timeScale = 1;
        // An unset ADSUNLOCK key reads as 0, so ads start unless that key holds a nonzero value.
        if (PlayerPrefs.GetInt("ADSUNLOCK") == 0)
        {
            HeyzapAds.Start(AdIds.HeyZap, HeyzapAds.FLAG_NO_OPTIONS);
            HZInterstitialAd.Fetch();
        }

        // Uses the same Constants.selectedCharacter index that LevelSpawner activates, so the HUD
        // drives the character that is in play.
        Player = FindObjectOfType<LevelSpawner>().Player[Constants.selectedCharacter];

        anim = Player.GetComponent<Animator>();
        // UpdateTimerBarHandler waits one second and then starts Timer.
        StartCoroutine(UpdateTimerBarHandler());
        rewardText.text = reward.ToString();
        carLift = FindObjectOfType<CarLift>();
        isLevelEnd = false;
    }

    // Update is called once per frame
    void Update()

    {
        if (Input.GetButtonDown("Punch"))
        {
            Debug.LogError("Punch button Pressed");

            anim.SetTrigger("punch");
        }

        No_of_enemies.text = "敌人: " + Constants.enemiesKilled + "/" + Constants.totalEnemies;


    }

    public void OnPunchPress()
    {
        Debug.LogError("Punch button Pressed");
        // Range(0, 2) gives 0 or 1, a coin flip between a left and a right punch.
        int randNum = UnityEngine.Random.Range(0, 2);
        if (randNum == 0)
        {
            anim.SetTrigger("punchL");
        }
        else
        {
            anim.SetTrigger("punchR");
        }
    }

    public void OnKickPressed()
    {
        int randNum = UnityEngine.Random.Range(0, 2);
        if (randNum == 0)
        {
            anim.SetTrigger("kickL");
        }
        else
        {
            anim.SetTrigger("kickR");
        }
    }

    public void OnSpecialAttackPressed()
    {
        anim.SetTrigger("SpecialAttack");
        specialAttackPressed = true;
    }

    /// <summary>
    /// The car's own box collider is turned off at once, and LiftingWait attaches the car one
    /// second later. Kick and punch stay hidden until OnThrowPressed.
    /// </summary>
    public void OnLiftingPressed()
    {
        anim.SetBool("isLifting", true);
        LiftBtn.SetActive(false);
        carIsLifted = true;
        carLift.carToBeLifted.GetComponent<BoxCollider>().enabled = false;
        StartCoroutine(LiftingWait());
        kickBtn.SetActive(false);
        punchBtn.SetActive(false);
    }

    IEnumerator LiftingWait()
    {
        yield return new WaitForSeconds(1);
        // Child index 1 of the car must have a BoxCollider. It is off while the car is carried and
        // turned back on in carThrowWait.
        carLift.carToBeLifted.transform.GetChild(1).GetComponent<BoxCollider>().enabled = false;

        // Made kinematic and parented under liftCarParent, the car follows the character, snapped
        // to carTransform's position and rotation.
        carLift.carToBeLifted.GetComponent<Rigidbody>().isKinematic = true;
        carLift.carToBeLifted.transform.SetParent(carLift.liftCarParent.transform);
        carLift.carToBeLifted.transform.position = carLift.carTransform.position;
        carLift.carToBeLifted.transform.rotation = carLift.carTransform.rotation;
        ThrowBtn.SetActive(true);
    }

    public void OnThrowPressed()
    {

        anim.SetTrigger("Throw");
        anim.SetBool("isLifting", false);
        ThrowBtn.SetActive(false);
        kickBtn.SetActive(true);
        punchBtn.SetActive(true);
        // The release starts 0.3 s after the Throw trigger and then runs in stages.
        StartCoroutine(carThrowWait());
    }

    IEnumerator carThrowWait()
    {

        yield return new WaitForSeconds(.3f);
        // Worked timing: carTransform's collider is on from 0.3 s to 0.6 s after the button, and
        // the car's enemyKiller collider is turned off at 2.1 s (0.3 + 0.3 + 1.5).
        carLift.carToBeLifted.transform.GetChild(1).GetComponent<BoxCollider>().enabled = true;
        carLift.carToBeLifted.GetComponent<Rigidbody>().isKinematic = false;
        carLift.carToBeLifted.transform.parent = null;
        carLift.carTransform.GetComponent<BoxCollider>().enabled = true;
        carLift.carToBeLifted.GetComponent<ThrowingCarModule>().thisCarIsThrown = true;
        // Clearing carIsLifted lets CarLift's trigger show the lift button again.
        carIsLifted = false;

        yield return new WaitForSeconds(.3f);
        carLift.carTransform.GetComponent<BoxCollider>().enabled = false;

        yield return new WaitForSeconds(1.5f);
        carLift.carToBeLifted.GetComponent<ThrowingCarModule>().enemyKiller.GetComponent<BoxCollider>().enabled = false;
    }
    public void ShowVideoAd()
    {
    }

    public void LevelComplete()
    {
        completeSound.Play();
        gameplaySound.Stop();
        clockTickingSound.Stop();
        heartBeatSound.Stop();

        DisplayGameplayUI(false);
        levelCompleteScreen.SetActive(true);
       
        CallAndroidUtil.GetInstance.CallAndroid("chaping");

        Debug.Log("cg");
        postScore(GameData.GetRewardCoin());
        // Only finishing the newest unlocked level unlocks the next one; replaying an earlier
        // level changes nothing. SetCurrentLevel ignores values above 20.
        if (Constants.selectedLevel == GameData.GetCurrentLevel())
        {
            GameData.SetCurrentLevel(GameData.GetCurrentLevel() + 1);

        }

        // Runs after the level bump; e.g. finishing level 5 makes current level 6, 6 % 5 == 1, so
        // the next mission opens.
        if ((GameData.GetCurrentLevel() % 5) == 1 && Constants.selectedMission == GameData.GetCurrentMission())
        {
            // The mission also has to be the newest unlocked one, and SetCurrentMission ignores
            // values above 4.
            GameData.SetCurrentMission(GameData.GetCurrentMission() + 1);
        }

    }

    public void LevelFailed()
    {
        failedSound.Play();
        gameplaySound.Stop();
        clockTickingSound.Stop();
        heartBeatSound.Stop();
        DisplayGameplayUI(false);
        levelFailedScreen.SetActive(true);

        
        CallAndroidUtil.GetInstance.CallAndroid("chaping");

        Debug.Log("sb");
    }

    public void TimesUp()
    {
        // isLevelEnd turns this into a no-op after a win, a loss or an earlier time-up.
        if (!isLevelEnd)
        {
            gameplaySound.Stop();
            clockTickingSound.Stop();
            heartBeatSound.Stop();
            failedSound.Play();
            DisplayGameplayUI(false);
            timesUpScreen.SetActive(true);
            isLevelEnd = true;
        }
    }

    public void Paused()
    {
        pauseScreen.SetActive(true);
        buttonClickedSound.Play();
        // A time scale of 0 halts scaled time, which stops physics and animation. OnResumePressed
        // and OnMenuPressed set it back to 1.
        Time.timeScale = 0;
        DisplayGameplayUI(false);
        isPaused = true;
    }

    public void OnRestartPressed()
    {
        buttonClickedSound.Play();
        SceneManager.LoadScene("LoadingScene");
    }

    public void OnMenuPressed()
    {
        buttonClickedSound.Play();
        Time.timeScale = 1;
        SceneManager.LoadScene("MenuScene");
    }

    public void OnResumePressed()
    {
        buttonClickedSound.Play();
        Time.timeScale = 1;
        pauseScreen.SetActive(false);
        DisplayGameplayUI(true);
        isPaused = false;
    }

    public void OnNextPressed()
    {
        buttonClickedSound.Play();
        // selectedLevel is capped at 20, the same cap GameData uses. The next level loads
        // directly, not through the loading scene.
        if (Constants.selectedLevel < 20)
        {
            Constants.selectedLevel++;
        }
        SceneManager.LoadSceneAsync("GamePlay");
    }

    public void DisplayGameplayUI(bool value)
    {
        if (value)
        {
            controlFreakUI.SetActive(true);
            gameplayUI.SetActive(true);
            

        }
        else
        {
            controlFreakUI.SetActive(false);
            gameplayUI.SetActive(false);
            
        }
    }

    public void UpdateHealthBar(float currentHealth)
    {
        // Fill is health divided by totalHealth_player, so 45 of 100 fills 0.45. The heartbeat
        // plays only while health is above 0 and below 30.
        PlayerHealthBar.fillAmount = currentHealth / totalHealth_player;
        hitSound.Play();
        if (currentHealth < 30 && currentHealth > 0)
        {
            heartBeatSound.Play();
        }
        else
        {
            heartBeatSound.Stop();

        }

        if (currentHealth <= 0)
        {

        }
    }

    public IEnumerator UpdateTimerBarHandler()
    {
        yield return new WaitForSeconds(1);
        StartCoroutine(Timer());
    }
    public void UpdateTimerBar(float time)
    {
        timeBar.fillAmount = time / totalTime;

    }

    IEnumerator Timer()
    {
        // remTime counts whole seconds down from totalTime, so a 60 s level shows 59/60 after the
        // first tick.
        remTime = totalTime;
        while (remTime > 0)
        {
            // While paused the loop waits a frame at a time.
            if (!isPaused)
            {
                yield return new WaitForSeconds(1);
                remTime -= 1;
                UpdateTimerBar(remTime);

                // Ticking plays during the last nine seconds (remTime 9 down to 1) unless the
                // level has ended.
                if (remTime < 10 && remTime > 0)
                {
                    if (!isLevelEnd)
                        clockTickingSound.Play();
                }
                else
                {
                    clockTickingSound.Stop();
                }
            }
            else
            {
                yield return null;
            }
        }

        // At time-out the player takes 100 damage through HealthDeduct. If that starts the failure
        // path, PlayerGap sets isLevelEnd, TimesUp then does nothing, and LevelFailed shows its
        // screen.
        if (remTime <= 0 && !isLevelEnd)
        {
            clockTickingSound.Stop();
            Player.GetComponent<HealthController>().HealthDeduct(100);
            yield return new WaitForSeconds(2);
            TimesUp();

        }

    }
    public void postScore(int score)
    {
        Debug.LogError("leaderboard working");
        // Scores are sent through Unity's Social API only when the local user is signed in;
        // otherwise nothing is posted.
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, "LEADERBOARD_ID_PLACEHOLDER", (bool success) => {
                if (success)
                    Debug.Log("Score post Success");
                else
                    Debug.Log("Score post Failed");
                    
            });
           
        }
    }

    public Text rewardText;

    public void UpdateScore()
    {
        rewardSound.Play();
        // Shows the per-level reward total, not the saved coin balance that HealthController
        // writes into rewardText on enemy kills.
        rewardText.text = reward.ToString();
    }
}
