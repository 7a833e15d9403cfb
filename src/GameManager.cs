/*
 * Runs the game's flow as a singleton: it finds the gameplay objects and cameras and loads saved
 * progress at start-up, then switches game states, which set the time scale, the menu and whether
 * the gameplay root is active. During play, Update waits for the first tap and then advances the
 * timers, game speed, score and player gravity each frame. Game over records the score locally and
 * runs CleanUpScene, which reports it to a leaderboard, saves progress and resets run state here
 * and on the other singletons. PowerUpSetup rolls or restores a power-up, ShowUpgrade shows its
 * popup before the first tap, and PlayerPrefs holds progress between sessions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.Analytics;

public class GameManager : PersistentSingleton<GameManager>
{
    /// <summary>
    /// Starts at 3 in Awake and is reset per difficulty in CleanUpScene; it sets the player's
    /// starting scale there and the gravity in Update, and Viking mode raises it during a run.
    /// </summary>
    private int _projectileCount;
    /// <summary>
    /// Holds the current run's score rather than a best score; Update recomputes it every frame and
    /// CleanUpScene zeroes it after reporting it.
    /// </summary>
    private double _playerHighScore;
    private GameState _currentState;
    private Transform _gamePlay;
    /// <summary>
    /// Scale added to the player per projectile, 0.05 from Awake.
    /// </summary>
    private float _scaleSubstract;
    private TelvalioSpawner _spawner;
    private GameObject _player;
    private Rigidbody2D _playerRigid;
    private int _currentMaxScore;
    public float _gameSpeed;
    public float _speedUpTimer;
    private float defaultspeed;
    public float startspeed;
    public float enemyspawntimer;
    public float pickupspawntimer;
    private int _phaseId;
    /// <summary>
    /// Seconds of play since the first tap; it only advances while startplay is true in Gameplay.
    /// </summary>
    private float _scoreTimer;
    private double _playerMultiplier;
    /// <summary>
    /// Flat points added on top of the timed score; _startOnCloud sets it to 2500.
    /// </summary>
    public float bubblescore;
    private GameDifficulties _currentDifficulty;
    private GamePhase _currentPhase;
    private CharacterMode _currentCharacterMode;
    public int _xpReqForLvl = 100;
    public GameObject _gamecamera;
    public GameObject _parallaxcamera;
    public GameObject _highCam;
    public GameObject _lowCam;
    public bool startplay;
    public GameObject flyindicator;
    public GameObject shootindicator;
    public Vector2 startpos;
    public bool _startBerserking;
    public bool _startOnCloud;
    public int _boostAmount;
    [HideInInspector]
    public int numberOfCloudPhase;
    /// <summary>
    /// Power-up roll from 0 to 99, stored under "FortuneInt"; PowerUpSetup and ShowUpgrade choose
    /// by its range.
    /// </summary>
    public int _fortunewheelInt;
    public CameraShake _cameraShake;
    public int _asteroidPhaseNmb;
    public int _berserkAmount;
    public bool projectilePenetration;
    public bool spreadingProjectiles;
    public bool _onCloud;
    public int _previousXpReq;
    public bool _beginningSpawning;
    public bool _beginningSetting;
    public Vector3 _screenEdgeLeft;

    public Camera pxCamera;
    public Camera gameCamera;
    public Camera highCam;
    public Camera lowCam;

    public double _gameTime;
    public int _gameMinutes;
    public int _gameHours;

    public double _firetailTime;
    /// <summary>
    /// Cleared in CleanUpScene at the end of each run.
    /// </summary>
    public double multiplierAdd;

    /// <summary>
    /// While true, Update shows the upgrade popup before the first tap and PowerUpSetup keeps the
    /// stored roll instead of rolling again.
    /// </summary>
    public bool powerupExists;
   
    public int _deathCounter;
    public int _shotProjectiles;

    public int _invertedControlsGM;
   
    /// <summary>
    /// Stored as "ProjectileBoostAmount"; CleanUpScene lowers it by one before saving.
    /// </summary>
    public int _powerUpAmountForUI;

    /// <summary>
    /// Seconds of play in the current run, sent to analytics at game over and then cleared.
    /// </summary>
    private float _sessionTime;

    public void Awake()
    {
        _beginningSetting = true;
        _beginningSpawning = true;
        _gamePlay = GameObject.Find("GamePlay").transform;
        _player = GameObject.Find("GamePlay/Player");
        numberOfCloudPhase = 1;
        _projectileCount = 3;
        _playerHighScore = 0.0f;
        _scaleSubstract = 0.05f;
        // The first threshold in the parallax's cloud score list becomes the first score target.
        _currentMaxScore = Parallax.Instance.scoresForCloud[0];
        _phaseId = 1;
        _playerMultiplier = 1.0f;
        _gamePlay.gameObject.SetActive(false);
        _currentPhase = GamePhase.Normal;
        GameSpeed = 1.5f;

        _parallaxcamera = GameObject.Find("ParallaxCamera");
        pxCamera = _parallaxcamera.GetComponent<Camera>();

       

        _gamecamera = GameObject.Find("GameCamera");
        _cameraShake = _gamecamera.GetComponent<CameraShake>();
        _highCam = GameObject.Find("HighCamera");
        _lowCam = GameObject.Find("LowCamera");
        highCam = _highCam.GetComponent<Camera>();
        // Unlike the other cameras, this lookup searches the object and its parents for a Camera.
        lowCam = _lowCam.GetComponentInParent<Camera>();
        // Uses the Player property, so it relies on _player having been found above.
        _playerRigid = Player.GetComponent<Rigidbody2D>();
        _firetailTime = 0;
        startplay = false;
        flyindicator = GameObject.Find("flyindicator");
        shootindicator = GameObject.Find("shootindicator");
        // Saved so CleanUpScene can put the player back here after each run.
        startpos = _player.transform.position;
        _startBerserking = false;
       
        

        // Needs the fortune wheel, music and sound singletons to exist already, since loading
        // writes straight into them.
        LoadDataFromPlayerPrefs();
        
        SplashScreenMovieScript.instance.PlaySplashScreen();

        Application.targetFrameRate = 60;
        
    }

    /// <summary>
    /// Starts in the menus and restores the saved power-up roll, then zeroes the counters used
    /// during a run and reads the inverted-controls setting (0 when it has never been saved).
    /// </summary>
    private void Start()
    {
        SetGameState(GameState.InMenus);
        GetUpgradeInPP();
        _onCloud = false;
        _asteroidPhaseNmb = 0;
        _berserkAmount = 0;
        _gameTime = 0;
        _gameMinutes = 0;
        powerupExists = false;

        xpscript.instance.setBar();

        PlayGamesPlatform.Activate();

        _shotProjectiles = 0;
       
        _invertedControlsGM = PlayerPrefs.GetInt("InvertedControls", 0);

        _sessionTime = 0;

    }

    /// <summary>
    /// Sets the state and applies its side effects; InMenus and any other unhandled state only
    /// store the value. Assigning CurrentState directly skips all of these effects.
    /// </summary>
    public void SetGameState(GameState _state)
    {
        _currentState = _state;
        switch (_currentState)
        {
            case GameState.Gameplay:
                Time.timeScale = 1.0f;
                PersistentSingleton<UIManager>.Instance.SetMenuState(MenuState.InGame);
                _gamePlay.gameObject.SetActive(true);
                break;
            // SetLocalScore runs before the cleanup coroutine zeroes the score, so the finished
            // run's score is what gets recorded. StartCoroutine runs the coroutine up to its only
            // yield at once, so the reset is done before this call returns.
            case GameState.GameOver:
                Time.timeScale = 1.0f;
                _gamePlay.gameObject.SetActive(false);
                SetLocalScore();
                PersistentSingleton<UIManager>.Instance.SetMenuState(MenuState.ScoreScreen);
                StartCoroutine(CleanUpScene());
                break;
            case GameState.Pause:
                // With a time scale of zero, Update keeps running but Time.deltaTime is zero, so
                // timers, speed and score stop moving.
                Time.timeScale = 0.0f;
                PersistentSingleton<UIManager>.Instance.SetMenuState(MenuState.Pause);
              
                break;
            case GameState.Quit:
                Application.Quit();
                break;
        }
        
    }


    /// <summary>
    /// Keeps one best score per difficulty in PlayerPrefs and only writes when the score, cast to
    /// int, is higher than the stored one; a key that was never saved reads as 0.
    /// </summary>
    private void SetLocalScores()
    {
        if (CurrentDifficulty == GameDifficulties.Easy)
        {
            if (PlayerPrefs.GetInt("LocalEasyScore") < (int)_playerHighScore)
            {
                PlayerPrefs.SetInt("LocalEasyScore", (int)_playerHighScore);
            }

        }
        else if (CurrentDifficulty == GameDifficulties.Medium)
        {
            if (PlayerPrefs.GetInt("LocalMediumScore") < (int)_playerHighScore)
            {
                PlayerPrefs.SetInt("LocalMediumScore", (int)_playerHighScore);
            }
        }
        else if (CurrentDifficulty == GameDifficulties.Hard)
        {
            if (PlayerPrefs.GetInt("LocalHardScore") < (int)_playerHighScore)
            {
                PlayerPrefs.SetInt("LocalHardScore", (int)_playerHighScore);
            }
        }
        else if (CurrentDifficulty == GameDifficulties.Viking)
        {
            if (PlayerPrefs.GetInt("LocalVikingScore") < (int)_playerHighScore)
            {
                PlayerPrefs.SetInt("LocalVikingScore", (int)_playerHighScore);
            }
        }
       
    }
    /// <summary>
    /// Before the first tap in Gameplay, the player is frozen as kinematic and the upgrade popup
    /// may show. After the tap, timers and score run and physics is turned on.
    /// </summary>
    void Update()
    {
        if (CurrentState == GameState.Gameplay && startplay ==true)
        {
            _gameTime += Time.deltaTime;
            _speedUpTimer += Time.deltaTime;
            _firetailTime += Time.deltaTime;
            _sessionTime += Time.deltaTime;

            // Every 4 seconds the speed goes up by 0.12 while it is at most 8. Starting from 2.5
            // after a reset, 46 steps take it to 8.02, about 184 seconds in, and then it stops.
            if (_speedUpTimer > 4 && _gameSpeed <= 8.0f)
            {
                _gameSpeed += 0.12f;

                // Viking mode also grows the player by ScaleSubstract and adds a projectile each
                // step, which in turn raises the gravity below.
                if (CurrentDifficulty == GameDifficulties.Viking)
                {
                    Player.transform.localScale = new Vector2(Player.transform.localScale.x + ScaleSubstract, Player.transform.localScale.y + ScaleSubstract);
                    ProjectileCount++;
                }
               _speedUpTimer = 0.0f;
            }


            // Applies the 2500 bonus once, then clears the flag so it is not applied again.
            if (_startOnCloud)
            {
                bubblescore = 2500;
                _startOnCloud = false;
            }
           
        }

        if (startplay == false &&  CurrentState ==  GameState.Gameplay)
        {
            _player.GetComponent<Rigidbody2D>().isKinematic =true;

            if (powerupExists)
            {
                ShowUpgrade();
            }

            // The first tap or click closes the popups, restarts the clock counters for this run
            // and starts play.
            if (Input.GetMouseButton(0))
            {
                Menus.Instance.DeactivateAllPopups();
                _gameTime = 0;
                _gameMinutes = 0;
                _gameHours = 0;
                startplay = true;
            }
           
        }
        else if (startplay == true && CurrentState == GameState.Gameplay)
        {
            _scoreTimer += Time.deltaTime;
            _player.GetComponent<Rigidbody2D>().isKinematic = false;
        }


        // Runs every frame in any state. For example, 30 seconds with a multiplier of 1.5 and 200
        // bubble points gives 30 * 1.5 + 200 = 245.
        _playerHighScore = _scoreTimer * _playerMultiplier + bubblescore;

        // Gravity grows by 0.075 per projectile up to 25 projectiles: 5 gives 2.425, 25 gives
        // 3.925, and above 25 the last value set is kept.
        if (ProjectileCount <= 25)
        {
            _playerRigid.gravityScale = 2.05f + ProjectileCount * 0.075f;
        }

        Clock();
    }

    /// <summary>
    /// Resets everything a run changed, on this object and on the spawner, asteroid, camera, music
    /// and player singletons. All of it runs in the first step, and the coroutine only yields at
    /// the very end.
    /// </summary>
    private IEnumerator CleanUpScene()
    {
        _powerUpAmountForUI--;

        // Saving and then loading right away keeps the in-memory values equal to what is stored.
        SaveDataToPlayerPrefs();
        LoadDataFromPlayerPrefs();

        AllAchievements.Instance.SaveAchievementStatuses();

        _asteroidPhaseNmb = 0;
        _berserkAmount = 0;
        _shotProjectiles = 0;
        

        AsteroidSccript.Instance._asteroidDistFromPlayer = 17;

        GameMgrPasser.instance._mushroomsInRun = 0;
      

        PlayerControls.Instance.moveBackwards = false;
        multiplierAdd = 0;
        AsteroidSccript.Instance._planetSound.Stop();
        

        // Walks each pool's list backwards by index, so entries that Despawn removes from the list
        // don't shift the ones still to be visited.
        foreach (KeyValuePair<string,SpawnPool> _pool in PoolManager.SpawnPools)
        {
            for (int i = _pool.Value.DespawnedObjects.Count - 1; i >= 0; i--)
            {
                _pool.Value.Despawn(_pool.Value.DespawnedObjects[i], _pool.Value.transform);
            }
        }
        PlayerControls.Instance._minVelocity = -18;
        PlayerControls.Instance._maxVelocity = 15;


        _firetailTime = 0;
        Parallax.Instance.cloudPhasesCompleted = 0;
        enemyspawntimer =  0;
        pickupspawntimer = 0;
        _speedUpTimer = 0;

        // Each difficulty sets its starting projectile count and reports the score, still unreset
        // at this point, to its own leaderboard. The callback ignores the result.
        if (_currentDifficulty == GameDifficulties.Easy)
        {
            _projectileCount = 9;
            Social.ReportScore((long)_playerHighScore, "LEADERBOARD_ID_EASY", (bool success) => {
            });
        }
        else if (_currentDifficulty == GameDifficulties.Medium)
        {
            _projectileCount = 7;
            Social.ReportScore((long)_playerHighScore, "LEADERBOARD_ID_MEDIUM", (bool success) => {
            });
        }
        else if (_currentDifficulty == GameDifficulties.Hard)
        {
            _projectileCount = 5;
            Social.ReportScore((long)_playerHighScore, "LEADERBOARD_ID_HARD", (bool success) => {
            });
        }
        else if (_currentDifficulty == GameDifficulties.Viking)
        {
            _projectileCount = 5;
            Social.ReportScore((long)_playerHighScore, "LEADERBOARD_ID_VIKING", (bool success) => {
            });


        }
        CameraShake.instance._shake = false;
        _player.transform.localScale = Vector3.one;
        // Starts from unit scale and adds 0.05 per projectile, so Easy (9) gives 1.45, Medium (7)
        // 1.35, and Hard or Viking (5) 1.25. It relies on _projectileCount being set above.
        _player.transform.localScale = new Vector2(Player.transform.localScale.x + ScaleSubstract * ProjectileCount,Player.transform.localScale.y + ScaleSubstract * ProjectileCount);
        SetLocalScores();
        // Later runs start at 2.5, while Awake starts the first run at 1.5.
        _gameSpeed = 2.5f;
        _scoreTimer = 0;
        _currentMaxScore = Parallax.Instance.scoresForCloud[0];
        _playerHighScore = 0;
        CurrentCharacterMode = CharacterMode.Small;
        _playerMultiplier = 1.0d;
        _player.GetComponent<Rigidbody2D>().gravityScale = 2.25f;
        PhaseId = 1;
        TelvalioSpawner.Instance.previousShroom = null;
        TelvalioSpawner.Instance.canSpawnEnemy = true;
        TelvalioSpawner.Instance.asteroidTimer = UnityEngine.Random.Range(TelvalioSpawner.Instance.lowestMeteoriteTime, TelvalioSpawner.Instance.highestMeteoriteTime);
        TelvalioSpawner.Instance._asteroidXDist = 16;
        AsteroidSccript.Instance.killLimit = 20.5f;
        TelvalioSpawner.Instance._addToSpawnLocation = 0;
        TelvalioSpawner.Instance._logoIndex = 0;
        MusicManager.instance.coreMusic.volume = 1;
        MusicManager.instance.soloandbrass.volume = 0;
        MusicManager.instance.epicMusic.volume = 0;
        MusicManager.instance.cloudmusic.volume = 0;
        
        SoundManager.instance.StopShield();
        bubblescore = 0;
        numberOfCloudPhase = 1;
        CurrentPhase = GamePhase.Normal;
        // Clearing startplay puts the next run back into the wait-for-tap phase in Update.
        startplay = false;
        _player.transform.position = startpos;
        PlayerControls.Instance._vomitGO.SetActive(false);
        PlayerControls.Instance.ResetShieldAlpha();
        _startBerserking = false;
        AsteroidSccript.Instance.Despawn();
        _onCloud = false;
        TelvalioSpawner.Instance.gameCam.orthographicSize = 5.0f;
        pxCamera.orthographicSize = 1.8f;
        highCam.orthographicSize = 5.0f;
        lowCam.orthographicSize = 5.0f;
        _lowCam.transform.position = new Vector3(_lowCam.transform.position.x, -10.0f, _lowCam.transform.position.z);
        _highCam.transform.position = new  Vector3(_highCam.transform.position.x, 10.0f, _highCam.transform.position.z);


        TelvalioSpawner.Instance.numberOfLanes = 4;
        TelvalioSpawner.Instance._screenFillAmount = 0.8f;
        // The lane count and screen fill are set before the spawn positions are recomputed from
        // them.
        TelvalioSpawner.Instance.setSpawnLocations();
        TelvalioSpawner.Instance.indicatorTimer = 5;
        Parallax.Instance._spawnPos = Camera.main.ViewportToWorldPoint(new Vector3(1.2f, 0.5f, 0.0f));
        Menus.Instance.SetHammerSprite();
        // Sends the run length as minutes and seconds built by CalculateMinutes.
        Analytics.CustomEvent("Session Time", new Dictionary<string, object>{{"Run time",CalculateMinutes(_sessionTime)}});
        _sessionTime = 0;
        Menus.Instance.highScoreXp.text = FortuneWheelNew.Instance._dm._playerXp.ToString();
        yield return null;
    }

    /// <summary>
    /// Turns off all four power-up effects.
    /// </summary>
    public void DeactivateUpgrade()
    {
        projectilePenetration = false;
        spreadingProjectiles = false;
        PlayerControls.Instance._doubleHealth = false;
        PlayerControls.Instance._doubleXp = false;
    }

    public int ProjectileCount
    {
        get { return _projectileCount; }
        set { _projectileCount = value; }
    }

    
    public double PlayerHighScore
    {
        get { return _playerHighScore; }
        set { _playerHighScore = value; }
    }
    public GameState CurrentState
    {
        get { return _currentState; }
        set { _currentState = value; }
    }

    public float ScaleSubstract
    {
        get { return _scaleSubstract; }
        set { _scaleSubstract = value; }
    }

    public GameObject Player
    {
        get { return _player; }
    }

    public int CurrentMaxScore
    {
        get { return _currentMaxScore; }
        set { _currentMaxScore = value; }
    }

    public float GameSpeed
    {
        get { return _gameSpeed; }
        set { _gameSpeed = value; }
    }

    public int PhaseId
    {
        get { return _phaseId; }
        set { _phaseId = value; }
    }

    public double PlayerMultiplier
    {
        get { return _playerMultiplier; }
        set { _playerMultiplier = value; }
    }

    public GameDifficulties CurrentDifficulty
    {
        get { return _currentDifficulty; }
        set { _currentDifficulty = value; }
    }

    public GamePhase CurrentPhase
    {
        get { return _currentPhase; }
        set { _currentPhase = value; }
    }

    public float Defaultspeed {
        get { return defaultspeed; }
        set { defaultspeed = value; }
    }

    public float Enemyspawntimer {
        get { return enemyspawntimer; }
        set { enemyspawntimer = value; }
    }

    public float Pickupspawntimer {
        get { return pickupspawntimer; }
        set { pickupspawntimer = value; }
    }

    public CharacterMode CurrentCharacterMode
    {
        get { return _currentCharacterMode; }
        set { _currentCharacterMode = value; }
    }




    /// <summary>
    /// Restores the saved roll, then rolls again only when no power-up is stored. Random.Range(0,
    /// 100) gives 0 to 99: 0–45 (46 values) turns on penetration, 46–90 (45 values) spreading
    /// shots, and 91–99 (9 values) double health with the shield shown. Each branch clears the
    /// other effects and picks the sound index.
    /// </summary>
    public void PowerUpSetup(bool _overrideDxp)
    {
        GetUpgradeInPP();

        if (powerupExists == false)
        {
            _fortunewheelInt = UnityEngine.Random.Range(0, 100);
            print("asdasd");
        }

        if (_fortunewheelInt >= 0 && _fortunewheelInt <= 20)
        {

            PlayerControls.Instance._doubleHealth = false;

            PlayerControls.Instance._doubleXp = false;

            spreadingProjectiles = false;

            projectilePenetration = true;
            SoundManager.instance.fwSoundIndex = 0;

        }
        else if (_fortunewheelInt > 20 && _fortunewheelInt <= 45)
        {
            PlayerControls.Instance._doubleHealth = false;

            spreadingProjectiles = false;

            PlayerControls.Instance._doubleXp = false;

            projectilePenetration = true;
            SoundManager.instance.fwSoundIndex = 0;
        }
        else if (_fortunewheelInt > 45 && _fortunewheelInt <= 90)
        {
            spreadingProjectiles = true;

            PlayerControls.Instance._doubleXp = false;

            PlayerControls.Instance._doubleHealth = false;

            projectilePenetration = false;
            SoundManager.instance.fwSoundIndex = 1;
        }

        else if (_fortunewheelInt > 90 && _fortunewheelInt <= 100)
        {
            PlayerControls.Instance._doubleHealth = true;
            PlayerControls.Instance._shield.SetActive(true);

            spreadingProjectiles = false;

            PlayerControls.Instance._doubleXp = false;

            projectilePenetration = false;
            SoundManager.instance.fwSoundIndex = 3;
            PlayerControls.Instance.ResetShieldAlpha();
        }
      
    }

    /// <summary>
    /// Picks from 0 to 89: 0–9 gives double health, 10–49 spreading shots, and 50–89 penetration.
    /// Each branch also writes a fixed value into _fortunewheelInt.
    /// </summary>
    void OverrideDoubleXp()
    {
        int chance = UnityEngine.Random.Range(0, 90);
        if (chance >=0 && chance <10)
        {
            PlayerControls.Instance._doubleHealth = true;

            spreadingProjectiles = false;

            PlayerControls.Instance._doubleXp = false;

            projectilePenetration = false;

            SoundManager.instance.fwSoundIndex = 3;

            _fortunewheelInt = 85;

        }else if(chance >=10 && chance <50)
        {
            PlayerControls.Instance._doubleXp = false;

            spreadingProjectiles = true;

            PlayerControls.Instance._doubleHealth = false;

            projectilePenetration = false;

            SoundManager.instance.fwSoundIndex = 1;
            
            _fortunewheelInt = 55;
        }
        else
        {
            spreadingProjectiles = false;

            PlayerControls.Instance._doubleXp = false;

            PlayerControls.Instance._doubleHealth = false;

            projectilePenetration = true;

            SoundManager.instance.fwSoundIndex = 0;


            _fortunewheelInt = 25;
        }
    }

    /// <summary>
    /// Shows the rewarded video only when the placement reports it is ready; otherwise nothing
    /// happens.
    /// </summary>
    public void AdShowing()
    {
        

        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }

        

    }

    /// <summary>
    /// Only a finished ad pays out: two spins are added to the stored count, the wheel text is
    /// refreshed from the stored value, and an analytics event is sent. Skipped and failed results
    /// do nothing.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:

                

                int value = PlayerPrefs.GetInt("SpinAmount");
                value += 2;
                PlayerPrefs.SetInt("SpinAmount", value);

                FortuneWheelNew.Instance._spinAmountText.text = PlayerPrefs.GetInt("SpinAmount").ToString();
                Analytics.CustomEvent("Ad Finished", new Dictionary<string, object>
                {{"Ad Finished", true}});
                break;
            case ShowResult.Skipped:
                
                break;
            case ShowResult.Failed:
               
                break;
        }
    }

    /// <summary>
    /// Writes progress from the fortune wheel's data object and this manager. Minutes and hours are
    /// added to the stored totals, so each call adds the run's counters again; those counters are
    /// zeroed when a run starts.
    /// </summary>
    public void SaveDataToPlayerPrefs()
    {
        PlayerPrefs.SetInt("PlayerXpPrefs", FortuneWheelNew.Instance._dm._playerXp);
        PlayerPrefs.SetInt("PlayerLvlPrefs", FortuneWheelNew.Instance._dm._playerLvl);
        PlayerPrefs.SetInt("KilledEnemies", FortuneWheelNew.Instance._dm._killedEnemiesAmount);
        PlayerPrefs.SetInt("BubbleScore", FortuneWheelNew.Instance._dm._bubbleScore);
        PlayerPrefs.SetInt("Mushrooms", FortuneWheelNew.Instance._dm._mushroomAmount);
        PlayerPrefs.SetInt("Spins", FortuneWheelNew.Instance._dm._spins);
        PlayerPrefs.SetInt("XpReqPrefs", _xpReqForLvl);
        PlayerPrefs.SetInt("PrevXpReqPrefs", _previousXpReq);
        PlayerPrefs.SetInt("GameMinutes", PlayerPrefs.GetInt("GameMinutes") + _gameMinutes);
        PlayerPrefs.SetInt("GameHours", PlayerPrefs.GetInt("GameHours") + _gameHours);
        PlayerPrefs.SetFloat("MusicVol",MusicManager.instance._volume);

        float _sfxVol = 0.0f;
        // Reads the exposed mixer parameter; if it can't be read, the out value is set to 0 and
        // that is what gets saved.
        SoundManager.instance._sfxAm.GetFloat("SfxVol", out _sfxVol);
        PlayerPrefs.SetFloat("SfxVolPrefs", _sfxVol);
        PlayerPrefs.SetInt("PlayerDeaths", _deathCounter);

        PlayerPrefs.SetInt("BoostAmount", _boostAmount);

        PlayerPrefs.SetInt("ProjectileBoostAmount", _powerUpAmountForUI);
        

    }

    /// <summary>
    /// Missing keys load as 0, except spins (1), the XP requirement (100) and music volume (1).
    /// </summary>
    public void LoadDataFromPlayerPrefs()
    {
        FortuneWheelNew.Instance._dm._playerXp = PlayerPrefs.GetInt("PlayerXpPrefs");
        FortuneWheelNew.Instance._dm._playerLvl = PlayerPrefs.GetInt("PlayerLvlPrefs");
        FortuneWheelNew.Instance._dm._killedEnemiesAmount = PlayerPrefs.GetInt("KilledEnemies");
        FortuneWheelNew.Instance._dm._bubbleScore = PlayerPrefs.GetInt("BubbleScore");
        FortuneWheelNew.Instance._dm._mushroomAmount = PlayerPrefs.GetInt("Mushrooms");
        FortuneWheelNew.Instance._dm._spins = PlayerPrefs.GetInt("Spins",1);
        _xpReqForLvl = PlayerPrefs.GetInt("XpReqPrefs", 100);
        _previousXpReq = PlayerPrefs.GetInt("PrevXpReqPrefs");
        _boostAmount = PlayerPrefs.GetInt("BoostAmount");
        MusicManager.instance._volume = PlayerPrefs.GetFloat("MusicVol", 1);
        SoundManager.instance._sfxAm.SetFloat("SfxVol", PlayerPrefs.GetFloat("SfxVolPrefs"));
        _deathCounter = PlayerPrefs.GetInt("PlayerDeaths");

        _powerUpAmountForUI = PlayerPrefs.GetInt("ProjectileBoostAmount");
    }

    /// <summary>
    /// Remembers the old requirement and raises the next one by 20, so 100 becomes 120 with 100
    /// kept as previous, then refreshes the XP bar.
    /// </summary>
    public void IncreaseXpReq()
    {
        _previousXpReq = _xpReqForLvl;
        _xpReqForLvl = _xpReqForLvl + 20;
        xpscript.instance.setBar();
    }

    /// <summary>
    /// Saves the current power-up roll and boost count so PowerUpSetup can restore them later.
    /// </summary>
    public void SetUpgradeInPP()
    {
        PlayerPrefs.SetInt("FortuneInt", _fortunewheelInt);
        PlayerPrefs.SetInt("BoostAmount", _boostAmount);
    }

    public void GetUpgradeInPP()
    {
        _fortunewheelInt = PlayerPrefs.GetInt("FortuneInt");
    }

    /// <summary>
    /// Called every frame from Update. At 60 seconds or more, a minute is added and the seconds
    /// restart from 0. Because of the else, the hour rolls over only on a frame where no minute is
    /// added.
    /// </summary>
    public void Clock()
    {
        if (_gameTime >= 60)
        {
            _gameMinutes++;
            _gameTime = 0;
        }else if (_gameMinutes >= 60)
        {
            _gameMinutes = 0;
            _gameHours++;
        }
    }

    /// <summary>
    /// Each range chooses the popup text: 0–45 penetration, 46–90 spreading, 91–100 the remaining
    /// one. _popupActivated keeps the popup from opening again every frame.
    /// </summary>
    void ShowUpgrade()
    {
        if (_fortunewheelInt >= 0 && _fortunewheelInt <= 45)
        {
            if (Menus.Instance._popupActivated == false)
            {
                Menus.Instance.ActivatePopup(Menus.Instance._activeButton);
                Menus.Instance._popupActivated = true;
                Menus.Instance.ShowAmountText(Menus.Instance._penText);
            }
            
        }
        else if (_fortunewheelInt > 45 && _fortunewheelInt <= 90)
        {
            if (Menus.Instance._popupActivated == false)
            {
                Menus.Instance.ActivatePopup(Menus.Instance._activeButton);
                Menus.Instance._popupActivated = true;
                Menus.Instance.ShowAmountText(Menus.Instance._sprText);
            }
        }

        else if (_fortunewheelInt > 90 && _fortunewheelInt <= 100)
        {
            if (Menus.Instance._popupActivated == false)
            {
                Menus.Instance._popupActivated = true;
                Menus.Instance.ActivatePopup(Menus.Instance._activeButton);
                Menus.Instance.ShowAmountText(Menus.Instance._ffText);
            }
        }
    }

    /// <summary>
    /// Counts whole minutes by taking away 60 while more than 60 remain, so 125.5 gives "2:5.5" and
    /// exactly 60 gives "0:60". The seconds are not padded.
    /// </summary>
    public string CalculateMinutes(float _time)
    {
        int _timeToMins = 0;

        while (_time > 60)
        {
            _timeToMins++;
            _time -= 60;
        }

        var _timeToMinsString = _timeToMins.ToString() + ":" + _time.ToString();

        return _timeToMinsString;
    }

    /// <summary>
    /// Adds the run's score, cast to float, to the local score list for the current difficulty,
    /// then saves the leaderboard data even when no case matched.
    /// </summary>
    private void SetLocalScore()
    {
        switch (CurrentDifficulty)
        {
            case GameDifficulties.Easy:
                LocalHighScores.Instance.AddToLocalScores((float)PlayerHighScore, LocalHighScores.Instance.LocalEasyScores);
                break;
            case GameDifficulties.Medium:
                LocalHighScores.Instance.AddToLocalScores((float)PlayerHighScore, LocalHighScores.Instance.LocalMediumScores);
                break;
            case GameDifficulties.Hard:
                LocalHighScores.Instance.AddToLocalScores((float)PlayerHighScore, LocalHighScores.Instance.LocalHardScores);
                break;
            case GameDifficulties.Viking:
                LocalHighScores.Instance.AddToLocalScores((float)PlayerHighScore, LocalHighScores.Instance.LocalVikingScores);
                break;
        }
        LocalHighScores.Instance.SaveLBData();
    }
}
