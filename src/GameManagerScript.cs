/*
 * Runs one stage of the game as six timed waves and draws its HUD and dialogs with IMGUI. Start
 * reads the stage number from sceneManeger and launches that stage's first wave. Each wave-start
 * plays a short camera intro, swaps in the wave's object, and sets the kill target and the timer.
 * Update counts the timer down and decides game over when time runs out before the target is met.
 * When kills reach the target, Update schedules the next wave-start by name five seconds later, or
 * the level-complete step after wave six. Pause, game over and level complete are broadcast to
 * every active GameObject as OnPauseGame/OnResumeGame messages, and OnGUI chooses which screen to
 * draw from the same flags.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class GameManagerScript : MonoBehaviour
{
    /// <summary>
    /// Reference resolution for every GUI rect in this class; OnGUI scales by the real screen size
    /// divided by these. They are floats so the division is not integer division: 1920/1280 gives
    /// 1.5 rather than 1.
    /// </summary>
    public const float ScreenWidth = 1280;
    public const float ScreenHeight = 800;
    
    public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
    public float orthoZoomSpeed = 0.5f;        // The rate of change of the orthographic size in orthographic mode.

    /// <summary>
    /// Root objects of the three stages; Start activates only the one matching currStage.
    /// </summary>
    public GameObject stage1;
    public GameObject stage2;
    public GameObject stage3;


    /// <summary>
    /// Wave roots for stage 1. Each wave-start activates its own root and destroys the previous
    /// wave's root, and ShowLevelCompleted destroys the sixth, so a root is gone once its wave
    /// ends.
    /// </summary>
    public GameObject stage1Wave1;
    public GameObject stage1Wave2;
    public GameObject stage1Wave3;
    public GameObject stage1Wave4;
    public GameObject stage1Wave5;
    public GameObject stage1Wave6;


    /// <summary>
    /// Same pattern for stage 2; its intro camera looks up BEAR children.
    /// </summary>
    public GameObject stage2Wave1;
    public GameObject stage2Wave2;
    public GameObject stage2Wave3;
    public GameObject stage2Wave4;
    public GameObject stage2Wave5;
    public GameObject stage2Wave6;


    /// <summary>
    /// Same pattern for stage 3; its intro camera looks up LION children.
    /// </summary>
    public GameObject stage3Wave1;
    public GameObject stage3Wave2;
    public GameObject stage3Wave3;
    public GameObject stage3Wave4;
    public GameObject stage3Wave5;
    public GameObject stage3Wave6;

    /// <summary>
    /// Hidden at the start of every wave intro and re-enabled by HideStartingCamera.
    /// </summary>
    public GameObject heliPlayer;
    public Transform helipos1;
    public Transform helipos2;
    public Transform helipos3;
    public Transform helipos4;
    public Transform helipos5;
    public Transform helipos6;

    /// <summary>
    /// Kills in the current wave. Update compares it with maxkills every frame and resets it to 0
    /// after a clear, and the HUD shows it as kills/maxkills.
    /// </summary>
    [HideInInspector]
    public int kills;
    /// <summary>
    /// Kill target of the current wave. Every path through Start calls a wave-start that overwrites
    /// it, so the initial 5 is replaced before Update's first check.
    /// </summary>
    private int maxkills = 5;

    /// <summary>
    /// Wave counter, starting at 1. Update increments it on each clear before choosing what to
    /// Invoke, so values 2 to 6 start that wave and 7 reaches the level-complete branch.
    /// </summary>
    public int currWave = 1;

    /// <summary>
    /// Whether the timer may tick. Update clears it once the target is met, which freezes countDown
    /// so the game-over test cannot fire during the five-second gap. Every wave-start except stage
    /// 1's first sets it back to true; that one relies on this initial value.
    /// </summary>
    bool startCountDown = true;

    public Texture2D texPausedBox;
    public Texture2D texLevelFailedBox;
    public Texture2D texLevelCompleteBox;
    public Texture2D texGameOverBox;

    /// <summary>
    /// Supplies currStage in Start.
    /// </summary>
    public SceneManager sceneManeger;

    /// <summary>
    /// Stage number copied from sceneManeger; it selects which set of wave-start names Update
    /// invokes.
    /// </summary>
    int currStage;

    public GUISkin guiSkin;
    public Font customFont;

    public GunHanddle gunHanddle;
    /// <summary>
    /// Intro camera: each wave-start sets its targets and activates it, and HideStartingCamera
    /// deactivates it.
    /// </summary>
    public StartActionCamera startActionCam;

    /// <summary>
    /// True while paused from the pause button or Escape; it stops wave progression in Update and
    /// makes OnGUI draw the pause dialog.
    /// </summary>
    [HideInInspector]
    public bool isPaused;
    /// <summary>
    /// Recomputed by Update every frame: it is true only when countDown has reached 0 and kills are
    /// short of maxkills.
    /// </summary>
    private bool isGameOver;
    /// <summary>
    /// Set by ShowLevelCompleted and never cleared here, so the complete dialog stays until a scene
    /// load.
    /// </summary>
    private bool islevelComplete;
    /// <summary>
    /// True during a wave's intro, from its wave-start until HideStartingCamera finishes; OnGUI
    /// draws nothing then and Update skips the kill check.
    /// </summary>
    [HideInInspector]
    public bool isViewMode;
    /// <summary>
    /// Current banner; each ShowWaveText call replaces it, and DrawGamePlayGUI renders it.
    /// </summary>
    private GUILabelFade waveLabel;
	
    public static string checkAnimalHunt;
    /// <summary>
    /// Seconds left in the wave. Each wave-start sets it, and Update reduces it by Time.deltaTime.
    /// </summary>
    public float countDown = 0.0f;
    /// <summary>
    /// Static gate for the timer: countDown only falls while this is true.
    /// </summary>
    public static bool HelliReach = false;
    

    void Start()
    {
        // Static fields outlive scene loads, so this is cleared on every run. If a retry kept a
        // true value, the timer would tick from the first frame.
        HelliReach = false;
        
        currStage = sceneManeger.currStage;
        // Any value other than 1 to 3 starts stage 1's first wave without activating a stage root.
        switch (currStage)
        {
            case 1:
                stage1.SetActive(true);
                StartStage1Wave1();
                break;
            case 2:
                stage2.SetActive(true);
                StartStage2Wave1();
                break;
            case 3:
                stage3.SetActive(true);
                StartStage3Wave1();
                break;
            default:
                StartStage1Wave1();
                break;
        }
    }

    void Awake()
    {
        // This runs in Awake, so the ad SDK is set up before Start and before the pause button can
        // request an ad.
        if (Advertisement.isSupported)
        {
            // Initialize Unity Ads with the specified Game ID 
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", testMode: false);
        }
        else
        {
            UnityEngine.Debug.Log("Platform not supported");
        }
    }

    private void OnDestroy()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The timer ticks only while not paused, while the static reach flag is set, and while the
        // target is unmet. For example, at 60 fps each frame removes about 0.0167 s, so a 30 s
        // wave lasts about 1800 frames of ticking.
        if (!isPaused && HelliReach == true)
        {
            if(startCountDown == true)
                countDown -= Time.deltaTime;
        }
        // Reaching the target freezes the timer before the clear is handled below, so the
        // remaining seconds are kept through the gap.
        if(kills == maxkills)
        {
            startCountDown = false;
        }
        // isGameOver is derived here every frame, so a value assigned through IsGameOver is
        // replaced on the next Update. For example, countDown -0.01 with 2 of 3 kills gives game
        // over, while 3 of 3 does not.
        if (countDown <= 0 && kills != maxkills)
        {
            isGameOver = true;
        }
        else
            isGameOver = false;

        // The Android back key toggles pause. The frame ends after handling it, so the wave check
        // below does not run on that frame.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (isPaused)
                {
                    isPaused = false;
                    // The on-screen pause button stops time, so resuming here starts it again.
                    Time.timeScale = 1;
                    // FindObjectsOfType returns active objects only. DontRequireReceiver lets
                    // objects without an OnResumeGame method be skipped without error.
                    GameObject[] objects = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
                    foreach (GameObject go in objects)
                    {
                        go.SendMessage("OnResumeGame", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else if (!isGameOver && !islevelComplete)
                {

                    // Pausing is refused while a game-over or level-complete dialog is up.
                    isPaused = true;
                    GameObject[] objects = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
                    foreach (GameObject go in objects)
                    {
                        go.SendMessage("OnPauseGame", SendMessageOptions.DontRequireReceiver);
                    }

                }
                return;
            }
        }
        // Nothing below runs during an intro, so a target reached while isViewMode is true is
        // handled once the intro ends.
        if (isPaused || isGameOver || islevelComplete || isViewMode)
            return;
        if(kills == maxkills)
        {
            // The clear shows a banner for 3 s, advances the counter, and resets kills so this
            // branch runs only once per clear; then it schedules by method name. For example,
            // clearing stage 2 wave 3 makes currWave 4 and invokes StartStage2Wave4 after 5 s.
            ShowWaveText("Wave" + currWave + " Cleared", 3);
            currWave++;
            kills = 0;
            switch (currStage)
            {
                case 1:
                    switch (currWave)
                    {
                        case 1:
                            break;
                        case 2:
                            Invoke("StartStage1Wave2", 5);
                            break;
                        case 3:
                            Invoke("StartStage1Wave3", 5);
                            break;
                        case 4:
                            Invoke("StartStage1Wave4", 5);
                            break;
                        case 5:
                            Invoke("StartStage1Wave5", 5);
                            break;
                        case 6:
                            Invoke("StartStage1Wave6", 5);
                            break;
                        // currWave 7 means all six waves are cleared.
                        default:
                            Invoke("ShowLevelCompleted", 5);
                            break;
                    }
                    break;
                case 2:
                    switch (currWave)
                    {
                        case 1:
                            break;
                        case 2:
                            Invoke("StartStage2Wave2", 5);
                            break;
                        case 3:
                            Invoke("StartStage2Wave3", 5);
                            break;
                        case 4:
                            Invoke("StartStage2Wave4", 5);
                            break;
                        case 5:
                            Invoke("StartStage2Wave5", 5);
                            break;
                        case 6:
                            Invoke("StartStage2Wave6", 5);
                            break;
                        default:
                            Invoke("ShowLevelCompleted", 5);
                            break;
                    }
                    break;
                case 3:
                    switch (currWave)
                    {
                        case 1:
                            break;
                        case 2:
                            Invoke("StartStage3Wave2", 5);
                            break;
                        case 3:
                            Invoke("StartStage3Wave3", 5);
                            break;
                        case 4:
                            Invoke("StartStage3Wave4", 5);
                            break;
                        case 5:
                            Invoke("StartStage3Wave5", 5);
                            break;
                        case 6:
                            Invoke("StartStage3Wave6", 5);
                            break;
                        default:
                            Invoke("ShowLevelCompleted", 5);
                            break;
                    }
                    break;
                // Other stage numbers schedule nothing.
                default:
                    break;
            }
        }
    }

    void OnGUI()
    {
        // Maps the 1280x800 layout onto the real screen. For example, a 1920x1080 screen gives a
        // scale of 1.5 by 1.35, so the pause button at x 1180 lands at pixel 1770.
        Vector3 guiSize = new Vector3(Screen.width / ScreenWidth, Screen.height / ScreenHeight, 1.0f);
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, guiSize);
        // Nothing is drawn during an intro, including the HUD.
        if (isViewMode)
            return;
        // Priority order: pause dialog, then game over, then level complete, then the HUD.
        if (isPaused)
            DrawPauseDialog();
        else
        {
            if (isGameOver)
            {
                // These ad calls run on every OnGUI pass while isGameOver is true and the game is
                // not paused.
                Chartboost.CBBinding.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
                Chartboost.CBBinding.showInterstitial("Default");
                DrawGameOverDialog();
            }
            else if (islevelComplete)
                DrawLevelCompleteDialog();
            else
                DrawGamePlayGUI();
        }
    }

    /// <summary>
    /// Setting this also starts the interstitial SDK, shows an interstitial, and sends OnPauseGame
    /// to every active GameObject; the getter only reads the field.
    /// </summary>
    public bool IsGameOver
    {
        get { return isGameOver; }
        set
        {
            isGameOver = value;
            HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
            HZInterstitialAd.show(string.Empty);
            GameObject[] objects = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
            foreach (GameObject go in objects)
            {
                go.SendMessage("OnPauseGame", SendMessageOptions.DontRequireReceiver);
            }
        }
    }


    private void ShowWaveText(string txt, float duration)
    {
        // Position in the 1280x800 layout: x = 1280*0.43 = 550.4 and y = 800*0.4 = 320, with a
        // size of 160 by 160. Replacing waveLabel drops any banner still showing.
        waveLabel = new GUILabelFade(duration, txt, new Rect(ScreenWidth * 0.43f, ScreenHeight * 0.4f, ScreenHeight * 0.2f, ScreenHeight * 0.2f), guiSkin, true);
    }
    /// <summary>
    /// Ends the intro view after the delay: hides the camera object, brings back heliPlayer and sends
    /// it to the wave's spot, and lets the gameplay GUI and wave checks resume. WaitForSeconds also
    /// uses scaled time.
    /// </summary>
    private IEnumerator HideStartingCamera(GameObject cam, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        cam.SetActive(false);
        heliPlayer.SetActive(true);
        heliPlayer.GetComponent<MyCameraRotation>().positionAcheived = false;
        // Clearing view mode last means Update resumes the kill check, and OnGUI resumes the HUD,
        // only after the player object is back.
        isViewMode = false;
    }


    /// <summary>
    /// Every wave-start follows this sequence: hide the player, enter view mode, show a 5 s banner,
    /// activate the wave root, aim the intro camera at one named child, and hide the camera after 5
    /// s. It then hides the current gun and sets the kill target and timer. Stage 1's first wave
    /// asks for 3 kills in 30 s and has no earlier root to destroy.
    /// </summary>
    private void StartStage1Wave1()
    {
        ShowWaveText("Wave 1", 5);
        heliPlayer.SetActive(false);
        isViewMode = true;
        stage1Wave1.SetActive(true);

        Transform[] targetArray =
        {
            stage1Wave1.transform.FindChild("STANDARD_WOLF1")
        };

        startActionCam.targets = targetArray;
        startActionCam.gameObject.SetActive(true);
        StartCoroutine(HideStartingCamera(startActionCam.gameObject, 5));
        gunHanddle.CurrentGun.SetActive(false);
        maxkills = 3;
        countDown = 30.0f;
    }
    /// <summary>
    /// The same sequence, after destroying wave 1's root. Stage 1 targets run 3, 5, 6, 7, 7 and 7
    /// kills with 30, 40, 40, 50, 45 and 45 s.
    /// </summary>
    private void StartStage1Wave2()
    {
        heliPlayer.SetActive(false);
        isViewMode = true;
        ShowWaveText("Wave 2", 5);
        // Destroying the previous root removes whatever of the cleared wave is still in the scene.
        Destroy(stage1Wave1);
        stage1Wave2.SetActive(true);

        // Wave 2 aims at STANDARD_WOLF2, while waves 3 to 6 look up STANDARD_WOLF1 under their own
        // root.
        Transform[] targetArray =
        {
            stage1Wave2.transform.FindChild("STANDARD_WOLF2")
        };

        startActionCam.targets = targetArray;
        startActionCam.gameObject.SetActive(true);
        StartCoroutine(HideStartingCamera(startActionCam.gameObject, 5));
        gunHanddle.CurrentGun.SetActive(false);
        maxkills = 5;
        countDown = 40.0f;
        startCountDown = true;
    }
    private void StartStage1Wave3()
    {
        heliPlayer.SetActive(false);
        isViewMode = true;
        ShowWaveText("Wave 3", 5);
        Destroy(stage1Wave2);
        stage1Wave3.SetActive(true);

        Transform[] targetArray =
        {
            stage1Wave3.transform.FindChild("STANDARD_WOLF1")
        };

        startActionCam.targets = targetArray;
        startActionCam.gameObject.SetActive(true);
        StartCoroutine(HideStartingCamera(startActionCam.gameObject, 5));
        gunHanddle.CurrentGun.SetActive(false);
        maxkills = 6;
        countDown = 40.0f;
        startCountDown = true;
    }
    private void StartStage1Wave4()
    {
        heliPlayer.SetActive(false);
        isViewMode = true;
        ShowWaveText("Wave 4", 5);
        Destroy(stage1Wave3);
        stage1Wave4.SetActive(true);

        Transform[] targetArray =
        {
            stage1Wave4.transform.FindChild("STANDARD_WOLF1")
        };

        startActionCam.targets = targetArray;
        startActionCam.gameObject.SetActive(true);
        StartCoroutine(HideStartingCamera(startActionCam.gameObject, 5));
        gunHanddle.CurrentGun.SetActive(false);
        maxkills = 7;
        countDown = 50.0f;
        startCountDown = true;
    }
    private void StartStage1Wave5()
    {
        heliPlayer.SetActive(false);
        isViewMode = true;
        ShowWaveText("Wave 5", 5);
        Destroy(stage1Wave4);
        stage1Wave5.SetActive(true);

        Transform[] targetArray =
        {
            stage1Wave5.transform.FindChild("STANDARD_WOLF1")
        };

        startActionCam.targets = targetArray;
        startActionCam.gameObject.SetActive(true);
        StartCoroutine(HideStartingCamera(startActionCam.gameObject, 5));
        gunHanddle.CurrentGun.SetActive(false);
        maxkills = 7;
        countDown = 45.0f;
        startCountDown = true;
    }
    private void StartStage1Wave6()
    {
        heliPlayer.SetActive(false);
        isViewMode = true;
        ShowWaveText("Wave 6", 5);
        Destroy(stage1Wave5);
        stage1Wave6.SetActive(true);

        Transform[] targetArray =
        {
            stage1Wave6.transform.FindChild("STANDARD_WOLF1")
        };

        startActionCam.targets = targetArray;
        startActionCam.gameObject.SetActive(true);
        StartCoroutine(HideStartingCamera(startActionCam.gameObject, 5));
        gunHanddle.CurrentGun.SetActive(false);
        maxkills = 7;
        countDown = 45.0f;
        startCountDown = true;
    }

    /// <summary>
    /// Stage 2 targets run 3, 5, 6, 7, 7 and 7 kills with 30, 50, 55, 60, 55 and 50 s. The first
    /// wave destroys nothing, since no earlier root exists.
    /// </summary>
    private void StartStage2Wave1()
    {
        heliPlayer.SetActive(false);
        isViewMode = true;
        ShowWaveText("Wave 1", 5);
        stage2Wave1.SetActive(true);

        Transform[] targetArray =
        {
            stage2Wave1.transform.FindChild("BEAR1")
        };

        startActionCam.targets = targetArray;
        startActionCam.gameObject.SetActive(true);
        StartCoroutine(HideStartingCamera(startActionCam.gameObject, 5));
        gunHanddle.CurrentGun.SetActive(false);
        maxkills = 3;
        countDown = 30.0f;
        startCountDown = true;
    }
    private void StartStage2Wave2()
    {
        heliPlayer.SetActive(false);
        isViewMode = true;
        ShowWaveText("Wave 2", 5);
        Destroy(stage2Wave1);
        stage2Wave2.SetActive(true);

        // As in stage 1, only wave 2 looks up a child ending in 2.
        Transform[] targetArray =
        {
            stage2Wave2.transform.FindChild("BEAR2")
        };

        startActionCam.targets = targetArray;
        startActionCam.gameObject.SetActive(true);
        StartCoroutine(HideStartingCamera(startActionCam.gameObject, 5));
        gunHanddle.CurrentGun.SetActive(false);
        maxkills = 5;
        countDown = 50.0f;
        startCountDown = true;
    }
    private void StartStage2Wave3()
    {
        heliPlayer.SetActive(false);
        isViewMode = true;
        ShowWaveText("Wave 3", 5);
        Destroy(stage2Wave2);
        stage2Wave3.SetActive(true);

        Transform[] targetArray =
        {
            stage2Wave3.transform.FindChild("BEAR1")
        };

        startActionCam.targets = targetArray;
        startActionCam.gameObject.SetActive(true);
        StartCoroutine(HideStartingCamera(startActionCam.gameObject, 5));
        gunHanddle.CurrentGun.SetActive(false);
        maxkills = 6;
        countDown = 55.0f;
        startCountDown = true;
    }
    private void StartStage2Wave4()
    {
        heliPlayer.SetActive(false);
        isViewMode = true;
        ShowWaveText("Wave 4", 5);
        Destroy(stage2Wave3);
        stage2Wave4.SetActive(true);

        Transform[] targetArray =
        {
            stage2Wave4.transform.FindChild("BEAR1")
        };

        startActionCam.targets = targetArray;
        startActionCam.gameObject.SetActive(true);
        StartCoroutine(HideStartingCamera(startActionCam.gameObject, 5));
        gunHanddle.CurrentGun.SetActive(false);
        maxkills = 7;
        countDown = 60.0f;
        startCountDown = true;
    }
    private void StartStage2Wave5()
    {
        heliPlayer.SetActive(false);
        isViewMode = true;
        ShowWaveText("Wave 5", 5);
        Destroy(stage2Wave4);
        stage2Wave5.SetActive(true);

        Transform[] targetArray =
        {
            stage2Wave5.transform.FindChild("BEAR1")
        };

        startActionCam.targets = targetArray;
        startActionCam.gameObject.SetActive(true);
        StartCoroutine(HideStartingCamera(startActionCam.gameObject, 5));
        gunHanddle.CurrentGun.SetActive(false);
        maxkills = 7;
        countDown = 55.0f;
        startCountDown = true;
    }
    private void StartStage2Wave6()
    {
        heliPlayer.SetActive(false);
        isViewMode = true;
        ShowWaveText("Wave 6", 5);
        Destroy(stage2Wave5);
        stage2Wave6.SetActive(true);

        Transform[] targetArray =
        {
            stage2Wave6.transform.FindChild("BEAR1")
        };

        startActionCam.targets = targetArray;
        startActionCam.gameObject.SetActive(true);
        StartCoroutine(HideStartingCamera(startActionCam.gameObject, 5));
        gunHanddle.CurrentGun.SetActive(false);
        maxkills = 7;
        countDown = 50.0f;
        startCountDown = true;
    }

    /// <summary>
    /// Stage 3 targets run 3, 5, 6, 7, 7 and 7 kills with 40, 40, 55, 55, 55 and 50 s.
    /// </summary>
    private void StartStage3Wave1()
    {
        heliPlayer.SetActive(false);
        isViewMode = true;
        ShowWaveText("Wave 1", 5);
        stage3Wave1.SetActive(true);

        Transform[] targetArray =
        {
            stage3Wave1.transform.FindChild("LION1")
        };

        startActionCam.targets = targetArray;
        startActionCam.gameObject.SetActive(true);
        StartCoroutine(HideStartingCamera(startActionCam.gameObject, 5));
        gunHanddle.CurrentGun.SetActive(false);
        maxkills = 3;
        countDown = 40.0f;
        startCountDown = true;
    }
    private void StartStage3Wave2()
    {
        heliPlayer.SetActive(false);
        isViewMode = true;
        ShowWaveText("Wave 2", 5);
        Destroy(stage3Wave1);
        stage3Wave2.SetActive(true);

        Transform[] targetArray =
        {
            stage3Wave2.transform.FindChild("LION2")
        };

        startActionCam.targets = targetArray;
        startActionCam.gameObject.SetActive(true);
        StartCoroutine(HideStartingCamera(startActionCam.gameObject, 5));
        gunHanddle.CurrentGun.SetActive(false);
        maxkills = 5;
        countDown = 40.0f;
        startCountDown = true;
    }
    private void StartStage3Wave3()
    {
        heliPlayer.SetActive(false);
        isViewMode = true;
        ShowWaveText("Wave 3", 5);
        Destroy(stage3Wave2);
        stage3Wave3.SetActive(true);

        Transform[] targetArray =
        {
            stage3Wave3.transform.FindChild("LION1")
        };

        startActionCam.targets = targetArray;
        startActionCam.gameObject.SetActive(true);
        StartCoroutine(HideStartingCamera(startActionCam.gameObject, 5));
        gunHanddle.CurrentGun.SetActive(false);
        maxkills = 6;
        countDown = 55.0f;
        startCountDown = true;
    }
    private void StartStage3Wave4()
    {
        heliPlayer.SetActive(false);
        isViewMode = true;
        ShowWaveText("Wave 4", 5);
        Destroy(stage3Wave3);
        stage3Wave4.SetActive(true);

        Transform[] targetArray =
        {
            stage3Wave4.transform.FindChild("LION1")
        };

        startActionCam.targets = targetArray;
        startActionCam.gameObject.SetActive(true);
        StartCoroutine(HideStartingCamera(startActionCam.gameObject, 5));
        gunHanddle.CurrentGun.SetActive(false);
        maxkills = 7;
        countDown = 55.0f;
        startCountDown = true;
    }
    private void StartStage3Wave5()
    {
        heliPlayer.SetActive(false);
        isViewMode = true;
        ShowWaveText("Wave 5", 5);
        Destroy(stage3Wave4);
        stage3Wave5.SetActive(true);

        Transform[] targetArray =
        {
            stage3Wave5.transform.FindChild("LION1")
        };

        startActionCam.targets = targetArray;
        startActionCam.gameObject.SetActive(true);
        StartCoroutine(HideStartingCamera(startActionCam.gameObject, 5));
        gunHanddle.CurrentGun.SetActive(false);
        maxkills = 7;
        countDown = 55.0f;
        startCountDown = true;
    }
    private void StartStage3Wave6()
    {
        heliPlayer.SetActive(false);
        isViewMode = true;
        ShowWaveText("Wave 6", 5);
        Destroy(stage3Wave5);
        stage3Wave6.SetActive(true);

        Transform[] targetArray =
        {
            stage3Wave6.transform.FindChild("LION1")
        };

        startActionCam.targets = targetArray;
        startActionCam.gameObject.SetActive(true);
        StartCoroutine(HideStartingCamera(startActionCam.gameObject, 5));
        gunHanddle.CurrentGun.SetActive(false);
        maxkills = 7;
        countDown = 50.0f;
        startCountDown = true;
    }


    /// <summary>
    /// Invoked 5 s after wave 6 is cleared. It removes the last wave root and stores an unlock flag
    /// for the next stage in PlayerPrefs; stage 3 stores none. It requests a display ad on Android,
    /// then sets islevelComplete so Update stops and OnGUI shows the complete dialog.
    /// </summary>
    private void ShowLevelCompleted()
    {
        if (currStage == 1)
        {
            Destroy(stage1Wave6);
            PlayerPrefs.SetInt("Stage2UnlockFlag", 1);
            Debug.Log("Stage2 Unlocked");
        }
        else if (currStage == 2)
        {
            Destroy(stage2Wave6);
            PlayerPrefs.SetInt("Stage3UnlockFlag", 1);
            Debug.Log("Stage3 Unlocked");
        }
        else if (currStage == 3)
        {
            Destroy(stage3Wave6);
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            loadDisplayAd();
        }
        islevelComplete = true;
        // Broadcast to every active GameObject as with a manual pause; timeScale is left at its
        // current value.
        GameObject[] objects = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
        foreach (GameObject go in objects)
        {
            go.SendMessage("OnPauseGame", SendMessageOptions.DontRequireReceiver);
        }

    }
	

    void DrawGamePlayGUI()
    {
        // The button is 80 units square in the layout, placed at x 1180 and y 80.
        float btnWidth = ScreenHeight * 0.1f;
        if (
            GUI.Button(new Rect((ScreenWidth - 100), 80, btnWidth, btnWidth), string.Empty, guiSkin.GetStyle("btnPause")))
        {
            // A null placement shows the default ad placement, and the callback only logs the
            // result.
            ShowOptions options = new ShowOptions();
            options.resultCallback = result => { Debug.Log(result); }; Advertisement.Show(null, options);
            Debug.Log("Clicked the pause button");
            // Stopping time also holds Invoke timers and the WaitForSeconds intro until resume
            // sets the scale back to 1.
            Time.timeScale = 0;
            isPaused = true;
            GameObject[] objects = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
            foreach (GameObject go in objects)
            {
                go.SendMessage("OnPauseGame", SendMessageOptions.DontRequireReceiver);
            }
        }

        GUI.Label(new Rect(ScreenHeight * 0.02f, 80, ScreenHeight * 0.2f, ScreenHeight * 0.2f), "Killed: " + kills + "/" + maxkills, guiSkin.customStyles[0]);
        // F1 formats one decimal, so 12.345 shows as Timer 12.3.
        GUI.Label(new Rect(400, 80, ScreenHeight * 0.2f, ScreenHeight * 0.2f), "Timer " + countDown.ToString("F1"), guiSkin.customStyles[0]);
        // waveLabel is set by the wave-start that Start always calls, before the first OnGUI.
        waveLabel.Render(GUI.color);
    }

    void DrawPauseDialog()
    {
        GUI.DrawTexture(new Rect(100, 130, 1024, 572), texPausedBox);

        if (GUI.Button(new Rect(400, 300, 349, 95), string.Empty, guiSkin.GetStyle("btnResume")))
        {
            isPaused = false;
            // Restores time stopped by the pause button and resumes every active object.
            Time.timeScale = 1;
            GameObject[] objects = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
            foreach (GameObject go in objects)
            {
                go.SendMessage("OnResumeGame", SendMessageOptions.DontRequireReceiver);
            }
        }
        if (GUI.Button(new Rect(400, 530, 349, 95), string.Empty, guiSkin.GetStyle("btnMenu")))
        {
            // timeScale is global and survives scene loads, so it is reset before leaving. The
            // StageManager object is found by name and destroyed.
            Time.timeScale = 1;
            Application.LoadLevel(0);
            Destroy(GameObject.Find("StageManager"));
        }
        if (GUI.Button(new Rect(400, 410, 349, 95), string.Empty, guiSkin.GetStyle("btnRetry")))
        {
            Time.timeScale = 1;
            // Reloads the current scene by name, which runs this manager from Start again.
            Application.LoadLevel(Application.loadedLevelName);
        }
    }

    void DrawGameOverDialog()
    {
        GUI.DrawTexture(new Rect(100, 130, 1024, 547), texGameOverBox);
        if (GUI.Button(new Rect(400, 380, 349, 95), string.Empty, guiSkin.GetStyle("btnRetry")))
        {
            // Reloads by build index, while the other retry buttons use the scene name.
            Application.LoadLevel(Application.loadedLevel);
        }
        if (GUI.Button(new Rect(400, 500, 349, 95), string.Empty, guiSkin.GetStyle("btnMenu")))
        {
            Application.LoadLevel(0);
            Destroy(GameObject.Find("StageManager"));
        }
    }

    /// <summary>
    /// Retry replays the scene; menu returns to scene 0 and destroys StageManager, as in the other
    /// dialogs.
    /// </summary>
    void DrawLevelCompleteDialog()
    {
        GUI.DrawTexture(new Rect(100, 130, 1024, 547), texLevelCompleteBox);
        if (GUI.Button(new Rect(400, 350, 349, 95), string.Empty, guiSkin.GetStyle("btnRetry")))
        {
            Application.LoadLevel(Application.loadedLevelName);


        }
        if (GUI.Button(new Rect(400, 480, 349, 95), string.Empty, guiSkin.GetStyle("btnMenu")))
        {
            Application.LoadLevel(0);
            Destroy(GameObject.Find("StageManager"));
        }
    }
    /// <summary>
    /// Requests a display ad the same way level completion does on Android.
    /// </summary>
    private void onModuleFailedEvent()
    {
        loadDisplayAd();
    }
    /// <summary>
    /// Initializes with the section and the display type, fills the cache, then loads, in that
    /// order.
    /// </summary>
    public static void loadDisplayAd()
    {
        AdController.initAdWithSectionId("YOUR_AD_SECTION_ID", AdController.TYPE_DISPLAY);
        AdController.loadAdToCache();
        AdController.loadAd();
    }
}
