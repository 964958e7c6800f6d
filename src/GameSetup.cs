/*
 * Runs one timed level. Start shows the mission dialog, and btn_Play starts the clock and physics.
 * Update counts timePassed down each frame and shows or hides the driving controls from the static
 * pauseActive flag. It ends the level once, either on failure (crash, gameOver, time out) or on
 * success (isLevelFinish, set by other scripts). Either ending stops time, shows one dialog and
 * sets pauseActive. The button methods pause, resume, restart or load other scenes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Level controller. It counts down from maxTime, shows one end dialog, and on success pays
/// cashAmount and unlocks the level after the played one.
/// </summary>
public class GameSetup : MonoBehaviour
{
    public GameObject timeBar;//FillBar for time
    public GameObject successDialogue;
    public GameObject timeUpDialogue;//Dialoge screen when time is up
    public GameObject missionStatementDialogue;
    public GameObject pauseButton;
    public GameObject pauseDialogue;
    public GameObject levelDialogue;
    public GameObject crashDialogue;
    public GameObject gameOverDialogue;
    public GameObject lightButton;
    public GameObject train;
    public GameObject arrow;
    public GameObject cameraSwitchBtn;
    public GameObject miniMap;
    public GameObject truckIcon;
    public GameObject parkingIcon;
    public GameObject carControls;
    public GameObject[] GamePlayBtn;
    public GameObject[] RigidBodies;
    public TextMesh timeText;
    public TextMesh cashText;
    public TextMesh gameOvercashText;
    public TextMesh timeUpcashText;
    public TextMesh successcashText;
    public TextMesh levelText;
    public float maxTime;
    /// <summary>
    /// Holds the seconds left, not the seconds passed: Start and btn_Play set it to maxTime and
    /// Update subtracts Time.deltaTime from it.
    /// </summary>
    public float timePassed;//Time in game
    private bool timeUp;
    public GameObject[] cars;

    public GameObject transport;
    public bool isLevelFinish = false;
    public bool isCrashed = false;
    public bool gameOver = false;
    /// <summary>
    /// Static, so it outlives scene loads and other scripts such as TrainDetection read it; Start
    /// sets it back to true for each loaded level.
    /// </summary>
    public static bool pauseActive;

    AudioSource audioSource;
    public AudioClip levelComplete;
    public AudioClip levelFail;
    public AudioClip buttonSound;

    public CarGamePlay carPlayScript;
    public Texture[] carTextures; public Material carMaterial;

    public int cashAmount = 0;
    void Awake()
    {
        MoPubAds.hideBanner();
        MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
    }
    void Start()
    {
        timePassed = maxTime;
        pauseActive = true;
        timeUp = false;
        isCrashed = false;
        gameOver = false;
        missionStatementDialogue.SetActive(true);
        pauseButton.SetActive(false);
        timeBar.SetActive(false);
        if (GetComponent<AudioSource>())
        { audioSource = GetComponent<AudioSource>(); }
        buttonSound = Resources.Load<AudioClip>("button");
        // The selection is 1-based and the array 0-based, so selection 1 picks carTextures[0]. A
        // selection of 0 or past the array matches no index and leaves the material's texture
        // unchanged.
        for (int i = 0; i < carTextures.Length; i++)
        {
            if (ColorSelection.colorSelection - 1 == i)
            {
                carMaterial.mainTexture = carTextures[i];
            }
        }

        Debug.Log("Fixed Delta Time" + Time.fixedDeltaTime);


    }

    void Update()
    {
        // Time.deltaTime is zero while Time.timeScale is 0, so the clock stops behind pause and
        // end dialogs. Time counted before Play is dropped when btn_Play resets timePassed.
        timePassed -= Time.deltaTime;
        // Example: timePassed 42.6 with maxTime 90 shows as 043/090.
        timeText.text = (Mathf.Round(timePassed).ToString("000") + "/" + maxTime.ToString("000"));
        cashText.text = "$ " + PlayerPrefs.GetInt("Cash");
        levelText.text = "LEVEL " + LevelSelection.levelSeleted;
        // While paused, the gameplay buttons, car controls, level banner and time bar are hidden
        // each frame. While running they are shown unless CarDetection.isCarparked is set, and car
        // controls also stay hidden while CarGamePlay.isCarFly is set.
        if (pauseActive)
        {
            foreach (GameObject button in GamePlayBtn)
            {
                button.SetActive(false);
            }
            carControls.SetActive(false);
            levelDialogue.SetActive(false);
            timeBar.SetActive(false);
        }
        else
        {
            if (!pauseActive && !CarDetection.isCarparked)
            {
                foreach (GameObject button in GamePlayBtn)
                {
                    button.SetActive(true);
                }
                if (!CarGamePlay.isCarFly)
                {
                    carControls.SetActive(true);
                }
                timeBar.SetActive(true);
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape) && !pauseActive)
        { btn_Pause(); }

        // The !pauseActive check plus setting pauseActive makes this ending run once. Because it
        // runs before the success check, a failure and isLevelFinish in the same frame end as a
        // failure. The dialog is chosen in order: crash, then gameOver, then time up.
        if ((timePassed <= 0 && !timeUp) || isCrashed || gameOver)
        {
            if (!pauseActive)
            {
                timeUp = true;
                Time.timeScale = 0;
                timeBar.SetActive(false);
                pauseButton.SetActive(false);

                if (isCrashed)
                {
                    crashDialogue.SetActive(true);
                }
                else if (gameOver)
                {
                    gameOverDialogue.SetActive(true);
                }
                else if (timePassed <= 0)
                {
                    timeUpDialogue.SetActive(true);
                }
                pauseActive = true;
                train.GetComponent<AudioSource>().enabled = false;
                GetComponent<AudioSource>().PlayOneShot(levelFail);
                MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);

                Debug.Log("TimeUp");
            }
        }
        // pauseActive blocks a second pass, so cashAmount is added to the saved Cash only once per
        // finish.
        if (isLevelFinish)
        {
            if (!pauseActive)
            {
                Time.timeScale = 0;
                pauseActive = true;
                successDialogue.SetActive(true);
                GetComponent<AudioSource>().PlayOneShot(levelComplete);
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + cashAmount);
                train.GetComponent<AudioSource>().enabled = false;
                MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
                // LevelOpen counts the open levels, so finishing level n opens level n + 1. It only
                // grows, so replaying an earlier level never lowers it.
                if (PlayerPrefs.GetInt("LevelOpen") < LevelSelection.levelSeleted + 1)
                {
                    PlayerPrefs.SetInt("LevelOpen", LevelSelection.levelSeleted + 1);
                }
            }
        }
    }

    public void btn_Pause()
    {
        audioSource.PlayOneShot(buttonSound);
        MoPubAds.showBanner();
        Time.timeScale = 0;
        pauseActive = true;
        pauseDialogue.SetActive(true);
        train.GetComponent<AudioSource>().enabled = false;
    }

    public void btn_Resume()
    {
        Time.timeScale = 1;
        MoPubAds.hideBanner();
        pauseActive = false;
        audioSource.PlayOneShot(buttonSound);
        pauseDialogue.SetActive(false);
        train.GetComponent<AudioSource>().enabled = true;
    }

    /// <summary>
    /// Shows the level banner, which LevelDelay hides after two seconds of game time. It then
    /// restarts the clock at maxTime and lets the listed rigidbodies move by clearing isKinematic.
    /// </summary>
    public void btn_Play()
    {
        audioSource.PlayOneShot(buttonSound);
        levelDialogue.SetActive(true);
        StartCoroutine(LevelDelay(2));
        pauseActive = false;
        timePassed = maxTime;
        Time.timeScale = 1;
        foreach (GameObject body in RigidBodies)
        {
            body.GetComponent<Rigidbody>().isKinematic = false;
        }
        missionStatementDialogue.SetActive(false);
    }

    public void btn_main()
    {
        audioSource.PlayOneShot(buttonSound);
        Application.LoadLevel(0);
    }

    /// <summary>
    /// The next build index is loaded and levelSeleted is raised to match it. Time.timeScale stays
    /// 0 from the success dialog until btn_Play in the new scene sets it to 1.
    /// </summary>
    public void btn_next()
    {
        audioSource.PlayOneShot(buttonSound);
        LevelSelection.levelSeleted++;
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void btn_restart()
    {
        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        audioSource.PlayOneShot(buttonSound);
        Application.LoadLevel(Application.loadedLevel);
    }

    IEnumerator LevelDelay(float time)
    {
        yield return new WaitForSeconds(time);
        levelDialogue.SetActive(false);
    }
}
