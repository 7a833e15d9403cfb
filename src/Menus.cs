/*
 * Drives the game's menu screens and in-game HUD from one singleton MonoBehaviour that receives
 * every UI button click. Awake wires each scene button to OnClickButton, which routes on the
 * button's GameObject name. Each case changes menu or game state through UIManager and
 * GameManager, consumes stored boosts, applies difficulty settings and sends an analytics event
 * with the time spent on the screen. Update refreshes the score and time text, floats the
 * main-menu buttons in circles and opens a per-screen exit popup on the Cancel input. CheckTitle,
 * SetHammerSprite and SetUpPopUp map the player level and the wheel result onto titles, helmet
 * sprites and powerup popups.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using System.Collections.Generic;
using Random = UnityEngine.Random;

/// <summary>
/// Scene-wide menu controller reached through the static Instance; the game's other singletons are
/// read and written directly, so they must exist before Start and any click.
/// </summary>
public class Menus : MonoBehaviour
{
    [Header("InGameText")]
    public Image _pauseButton;
    /// <summary>
    /// Found by path in Awake rather than assigned in the Inspector, so the scene hierarchy must
    /// keep the Menus/InGame/PlayerScore path.
    /// </summary>
    Text _playerScoreText;

    [Header("MenuText")]
	public Text titleText;
	public Text lvlText;

    public Text _optionsTText;
    public Text _optionsLText;

    public Text _difTText;
    public Text _difLText;

    public Text _achTText;
    public Text _achLText;

    public Text _scoreTText;
    public Text _scoreLText;

    public Text _fwTText;
    public Text _fwLText;

    public Text xpText;

    public Text highScoreXp;
    public Text ingameXp;

    [Header("Transform")]
    private Transform _vikingLogo;
    private Transform _trippyLogo;

	private bool _tweenTrippyLogo;
	private bool _tweenVikingLogo;

    /// <summary>
    /// One Text per child of Menus/ScoreScreen/PlayerHighScores, filled in child order in Awake.
    /// </summary>
    List<Text> _playerHighScoreTexts;

    public Text _shroomText;
    public Text __gameTimeText;

    /// <summary>
    /// Holds the asteroid speed read in Start while the menu freezes the asteroid at 0; PlayBtn and
    /// PlayBtnFW write it back when play begins.
    /// </summary>
    private float _tempAsSpeed;

    public bool _popupActivated;

    /// <summary>
    /// Buttons that float in circles in the main menu; startPos holds their rest positions at the
    /// same indices, so it needs at least as many entries as this array.
    /// </summary>
    public GameObject[] _go;

    public static Menus Instance = null;

    // POWERU THINGS
    public GameObject _penBtnIG, _sprBtnIG, _ffBtnIG, _dxpBtnIG;
    public Text _penText, _sprText, _dxpText, _ffText;
    /// <summary>
    /// Points to whichever in-game powerup popup SetUpPopUp picked from the wheel result; left
    /// unchanged when the result is outside 0 to 100.
    /// </summary>
    public GameObject _activeButton;
    public Text scorestext;
    public Vector2[] startPos;
    /// <summary>
    /// Per-button orbit angles in degrees, advanced each frame by HoverButton and reset to 0 by
    /// RevertOriginalLocations.
    /// </summary>
    float _playBtnDegree;
    float _optBtnDegree;
    float _hsBtnDegree;
    float _fwBtnDegree;
    public Image _hammerImg;
    public Sprite _normalHammer, _penetrator, _spread;

    public Image _flyIndicator, _shootIndicator;
    public Sprite _flySprite, _shootSprite;

    public Text _inversionText;

    public GameObject _mainExitPopup, _achExitPopup, _fwExitPopup, _optionsExitPopup, _srcExitPopup, _difExitPopup;

    /// <summary>
    /// Seconds spent in menus since the last analytics event; it only grows while the game state is
    /// InMenus and is reset after each screen event.
    /// </summary>
    float _timeSpentInScreen;

    [SerializeField]
    private Sprite[] _helmetSprites;
    [SerializeField]
    private Image _mainHelmSprite, _optHelmSprite, _difHelmSprite, _achHelmSprite, _scrHelmSprite, _fwHelmSprite;
    [SerializeField]
    private Text _debugText;
    [SerializeField]
    private Text _debugText2;
    private string _debugString;

    void Start()
    {
        // Starts spawning a meteorite behind the menu with a fixed horizontal spacing of 16.
        TelvalioSpawner.Instance.canSpawnAsteroid = true;
        TelvalioSpawner.Instance._asteroidXDist = 16;
        TelvalioSpawner.Instance.SpawnMeteorite();

        // The speed is stashed before being zeroed so that a later play button can restore it; the
        // large laughtimer value is swapped for 5 at the same point.
        _tempAsSpeed = AsteroidSccript.Instance.speed;
        AsteroidSccript.Instance.speed = 0;
        AsteroidSccript.Instance.laughtimer = 6000;

        // The four writes run in order in one frame, so the value the animator keeps is 3.
        AnimatorScript.Instance.anim.SetInteger("CharacterState", 0);
        AnimatorScript.Instance.anim.SetInteger("CharacterState", 1);
        AnimatorScript.Instance.anim.SetInteger("CharacterState", 2);
        AnimatorScript.Instance.anim.SetInteger("CharacterState", 3);
        AnimatorScript.Instance.PlayPuff();

        // All four in-game powerup popups start hidden; SetUpPopUp only picks one of them, it does
        // not show it.
        _penBtnIG.SetActive(false);
        _sprBtnIG.SetActive(false);
        _ffBtnIG.SetActive(false);
        _dxpBtnIG.SetActive(false);
        
        DeactivateAllExitPopups();

        // Order matters: SaveOriginalLocations must record the button positions before the first
        // Update call to HoverButton moves them.
        SwapInvertButton();
        SaveOriginalLocations();
        CheckTitle();

        _timeSpentInScreen = 0;



    }

    void Awake()
	{
		// singleton simple method
        if (Instance == null) 
		{
            Instance = this;
        }
		else if (Instance != this) 
		{
            Destroy(gameObject);
        }

		// FindObjectsOfType returns only active objects, so a button that is inactive when Awake
		// runs gets no click listener and no entry in MenuButtons.
		var buttons = FindObjectsOfType<Button>();
		foreach (Button _button in buttons) {
			// Copied into a local inside the loop so each delegate passes its own button rather
			// than a shared loop variable.
			var _tmpButton = _button.gameObject;
			_button.onClick.AddListener (delegate() {
				OnClickButton (_tmpButton);
			});
			// Registers each button under its GameObject name, the same name OnClickButton
			// switches on.
			PersistentSingleton<UIManager>.Instance.MenuButtons.Add(_tmpButton.name, _button);
		}

        // These lookups use fixed hierarchy paths; renaming or moving any of these objects in the
        // scene makes Find return null and the GetComponent call throw.
        _pauseButton = GameObject.Find("Menus/InGame/PauseBtn").GetComponent<Image>();
        _playerScoreText = GameObject.Find ("Menus/InGame/PlayerScore").GetComponent<Text> ();
		_vikingLogo = GameObject.Find ("Menus/MainMenu/VikingLogo").GetComponent<Transform> ();
		_trippyLogo = GameObject.Find ("Menus/MainMenu/TrippyLogo").GetComponent<Transform> ();
        this._playerHighScoreTexts = new List<Text>();
        var hsMenuTransf = GameObject.Find("Menus/ScoreScreen/PlayerHighScores").transform;
		foreach (Transform child in hsMenuTransf) {
			this._playerHighScoreTexts.Add (child.GetComponentInChildren<Text> ());
		}
		
		
    }
	
    /// <summary>
    /// Routes every wired button by its GameObject name, so a button renamed in the scene silently
    /// matches no case and does nothing.
    /// </summary>
    void OnClickButton(GameObject _button)
	{
		switch (_button.name) 
		{
	        #region Main Menu
	        case "PlayBtn":
                // Play leads to the fortune wheel first; PlayBtnFW on that screen then moves to
                // difficulty selection, and a difficulty button starts gameplay.
                PersistentSingleton<UIManager>.Instance.SetMenuState(MenuState.FortuneWheelScreen);
                AsteroidSccript.Instance.speed = _tempAsSpeed;
                AsteroidSccript.Instance.laughtimer = 5;
                AsteroidSccript.Instance.Despawn();
                // Picks the in-game powerup popup from the current wheel result before the player
                // reaches gameplay.
                SetUpPopUp();

                AuthenticatePlayer();

                Dictionary<string, object> eventValues1 = new Dictionary<string, object>();
                // Logs how long the player stayed on the main menu, in the units CalculateMinutes
                // returns, then restarts the timer for the next screen.
                eventValues1.Add("Time", GameManager.Instance.CalculateMinutes(_timeSpentInScreen));
                Analytics.CustomEvent("Main Menu", eventValues1);
                _timeSpentInScreen = 0;

                break;

            case "PlayBtnFW":
                PersistentSingleton<UIManager>.Instance.SetMenuState(MenuState.DifficultySelection);
                AsteroidSccript.Instance.speed = _tempAsSpeed;
                AsteroidSccript.Instance.laughtimer = 5;
                AsteroidSccript.Instance.Despawn();

                MusicManager.instance.fortuneTime = false;
                MusicManager.instance.sadTime = false;
                MusicManager.instance.fortuneMusic.Stop();
                MusicManager.instance.sadMusic.Stop();

                // Spends one stored boost when any are left; with _boostAmount at 2 a powerup is
                // set up and 1 remains, and at 0 the upgrade is switched off instead. The same
                // block runs on ScoreScreenBackBtn and RetryBtn.
                if (GameManager.Instance._boostAmount > 0)
                {
                    GameManager.Instance.powerupExists = true;
                    GameManager.Instance.PowerUpSetup(false);
                    GameManager.Instance._boostAmount -= 1;
                    GameManager.Instance.SetUpgradeInPP();
                }
                else
                {
                    GameManager.Instance.powerupExists = false;
                    GameManager.Instance.DeactivateUpgrade();
                }
                // Clears both the in-game and the wheel-screen powerup popups so none carries over
                // into the next run.
                DeactivateAllPopups();
                DeactivateAllPopupsMenu();
                _popupActivated = false;

                SetUpPopUp();
                SetHammerSprite();

                Dictionary<string, object> eventValues2 = new Dictionary<string, object>();
                eventValues2.Add("Time", GameManager.Instance.CalculateMinutes(_timeSpentInScreen));
                Analytics.CustomEvent("FortuneWheel", eventValues2);
                _timeSpentInScreen = 0;

                SetIndicatorSprites();
                break;

            case "OptionsBtn":
                PersistentSingleton<UIManager>.Instance.SetMenuState(MenuState.Options);
                // Refreshes the Normal or Inverted label so it matches the stored control setting
                // when the screen opens.
                SwapInvertButton();

                Dictionary<string, object> eventValues3 = new Dictionary<string, object>();
                eventValues3.Add("Time", GameManager.Instance.CalculateMinutes(_timeSpentInScreen));
                Analytics.CustomEvent("Main Menu", eventValues3);
                _timeSpentInScreen = 0;

                OptionsScript.instance.SetSliders();
                break;

	        case "HighScoresBtn":
                // Shows the platform achievements panel, signing in first when needed; if sign-in
                // fails the callback shows nothing.
                if(PlayGamesPlatform.Instance.IsAuthenticated())
                {
                    Social.ShowAchievementsUI();
                }
                else
                {
                    Social.localUser.Authenticate(success => { if (success) Social.ShowAchievementsUI(); });
                }
	            break;

	        case "QuitBtn":
	            GameManager.Instance.SetGameState (GameState.GameOver);
	            break;

	        case "OptionsBackBtn":
                PersistentSingleton<UIManager>.Instance.SetMenuState(MenuState.MainMenu);
                // Writes the options to PlayerPrefs and reads them straight back, so GameManager's
                // fields match what was saved.
                GameManager.Instance.SaveDataToPlayerPrefs();
                GameManager.Instance.LoadDataFromPlayerPrefs();

                Dictionary<string, object> eventValues4 = new Dictionary<string, object>();
                eventValues4.Add("Time", GameManager.Instance.CalculateMinutes(_timeSpentInScreen));
                Analytics.CustomEvent("Options Screen", eventValues4);
                _timeSpentInScreen = 0;



                // Puts the floating main-menu buttons back at their saved positions and zeroes
                // their orbit angles, since the main menu is shown again.
                RevertOriginalLocations();
                CheckTitle();
                break;

	        case "PauseBtn":
	            // Toggles between Gameplay and Pause; from any other state the button sets
	            // Gameplay. The new state is read back afterwards to pick the pause menu action
	            // and the icon.
	            GameManager.Instance.SetGameState (GameState.Gameplay == GameManager.Instance.CurrentState ? GameState.Pause : GameState.Gameplay);
                if(GameManager.Instance.CurrentState == GameState.Gameplay)
                {
                    PauseMenuScript.instance.CancelPause();
                }
                else
                {
                    PauseMenuScript.instance.InitPauseMenu();
                }
	            // Shows the pause icon while playing and the play icon while paused, taken from
	            // UIManager's HUD sprite table by key.
	            _pauseButton.sprite = GameManager.Instance.CurrentState == GameState.Gameplay ? UIManager.Instance.HudSprites ["button-ingame-pause"] : UIManager.Instance.HudSprites ["button-ingame-play"];
	            break;

            case "HardBtn":
                // Each difficulty button applies its settings through SetDifficultyOptions before
                // switching to Gameplay, so speed, projectile count and spawner mode are set when
                // play starts; DifID runs 1 for Easy to 4 for Viking.
                GameManager.Instance.CurrentDifficulty = GameDifficulties.Hard;
                SetDifficultyOptions();
                Dictionary<string, object> eventValues1b = new Dictionary<string, object>();
                eventValues1b.Add("DifID", 3);
                Analytics.CustomEvent("Difficulty Hard", eventValues1b);
                GameManager.Instance.SetGameState(GameState.Gameplay);
                break;

            case "EasyBtn":
                GameManager.Instance.CurrentDifficulty = GameDifficulties.Easy;
                SetDifficultyOptions();
                Dictionary<string, object> eventValues2b = new Dictionary<string, object>();
                eventValues2b.Add("DifID", 1);
                Analytics.CustomEvent("Difficulty Easy", eventValues2b);
                GameManager.Instance.SetGameState(GameState.Gameplay);
                break;

            case "MediumBtn":

                GameManager.Instance.CurrentDifficulty = GameDifficulties.Medium;
                SetDifficultyOptions();
                Dictionary<string, object> eventValues3b = new Dictionary<string, object>();
                eventValues3b.Add("DifID", 2);
                Analytics.CustomEvent("Difficulty Medium", eventValues3b);
                GameManager.Instance.SetGameState(GameState.Gameplay);
                break;

            case "UltraBtn":
                GameManager.Instance.CurrentDifficulty = GameDifficulties.Viking;
                SetDifficultyOptions();
                Dictionary<string, object> eventValues4b = new Dictionary<string, object>();
                eventValues4b.Add("DifID", 4);
                Analytics.CustomEvent("Difficulty Viking", eventValues4b);
                GameManager.Instance.SetGameState(GameState.Gameplay);
	            break;

            case "ScoreScreenBackBtn":
                PersistentSingleton<UIManager>.Instance.SetMenuState(MenuState.DifficultySelection);
                // Sets the state field directly rather than through SetGameState, while the menu
                // state goes back to difficulty selection.
                GameManager.Instance.CurrentState = GameState.InMenus;
                    
                RevertOriginalLocations();
                // Clears the leaderboard status string that Update copies into scorestext while
                // the score screen is shown.
                GlobalLeaderBoard.Instance.mStatus = string.Empty;
                CheckTitle();
                   
                if (GameManager.Instance._boostAmount > 0)
                {
                    GameManager.Instance.powerupExists = true;
                    GameManager.Instance.PowerUpSetup(false);
                    GameManager.Instance._boostAmount -= 1;
                    GameManager.Instance.SetUpgradeInPP();
                }
                else
                {
                    GameManager.Instance.powerupExists = false;
                    GameManager.Instance.DeactivateUpgrade();
                }
                _popupActivated = false;
                break;

	        case "RetryBtn":

	            GameManager.Instance.SetGameState (GameState.Gameplay);
                // Restores the speed the run started with; startspeed is set from GameSpeed in
                // SetDifficultyOptions.
                GameManager.Instance.GameSpeed = GameManager.Instance.startspeed;
                GameManager.Instance._beginningSetting = true;
                GameManager.Instance._beginningSpawning = true;
                // Flags the spawner to reset and rebuilds spawn locations before the new run
                // spawns anything.
                TelvalioSpawner.Instance._resetLocations = true;
                TelvalioSpawner.Instance.setSpawnLocations();

                Dictionary<string, object> eventValues6 = new Dictionary<string, object>();
                eventValues6.Add("Play", 1);
                Analytics.CustomEvent("Retry", eventValues6);

                if (GameManager.Instance._boostAmount > 0)
                {
                    GameManager.Instance.powerupExists = true;
                    GameManager.Instance.PowerUpSetup(false);
                    GameManager.Instance._boostAmount -= 1;
                    GameManager.Instance.SetUpgradeInPP();
                }
                else
                {
                    GameManager.Instance.powerupExists = false;
                    GameManager.Instance.DeactivateUpgrade();
                }

                SetHammerSprite();
                
                // Sets the starting background again for the kept difficulty: 3 for Medium, 6 for
                // Hard, 8 for Viking; Easy leaves it unchanged.
                if (GameManager.Instance.CurrentDifficulty == GameDifficulties.Medium)
                {
                    Parallax.Instance.ChangeStartingBackGround(3);
                }
                else if(GameManager.Instance.CurrentDifficulty == GameDifficulties.Hard)
                {
                    Parallax.Instance.ChangeStartingBackGround(6);
                }
                else if (GameManager.Instance.CurrentDifficulty == GameDifficulties.Viking)
                {
                    Parallax.Instance.ChangeStartingBackGround(8);
                }
                
                // Plays the shield sound when the player starts the run with double health;
                // SetDifficultyOptions does the same for a fresh run.
                if(PlayerControls.Instance._doubleHealth == true)
                {
                    SoundManager.instance.PlayShield();
                }

                GlobalLeaderBoard.Instance.mStatus = string.Empty;
                _popupActivated = false;

                // Hides the offer popup if it is still open from the finished run.
                if (OfferPopup.Instance.OfferPopupObj.activeSelf)
                {
                    OfferPopup.Instance.OfferPopupObj.SetActive(false);
                }
	            break;

            case "AchBackBtn":
                PersistentSingleton<UIManager>.Instance.SetMenuState(MenuState.MainMenu);
                CheckTitle();
                Dictionary<string, object> eventValues7 = new Dictionary<string, object>();
                eventValues7.Add("Time", GameManager.Instance.CalculateMinutes(_timeSpentInScreen));
                Analytics.CustomEvent("Achievement Screen", eventValues7);
                _timeSpentInScreen = 0;
                break;

	        case "DifScreenBackBtn":
                PersistentSingleton<UIManager>.Instance.SetMenuState(MenuState.FortuneWheelScreen);
				RevertOriginalLocations();
                CheckTitle();
                break;
                
            case "ResetButton":
                // Calls CreateAchievements on the achievements singleton.
                AllAchievements.Instance.CreateAchievements();
                break;
                
            case "FortuneBtn":
                PersistentSingleton<UIManager>.Instance.SetMenuState(MenuState.FortuneWheelScreen);
                break;

            case "ScoreFortuneBtn":
                PersistentSingleton<UIManager>.Instance.SetMenuState(MenuState.FortuneWheelScreen);
                // These two routes go back to the wheel and discard the timer without sending an
                // event.
                _timeSpentInScreen = 0;
                break;

            case "DifFortuneBtn":
                PersistentSingleton<UIManager>.Instance.SetMenuState(MenuState.FortuneWheelScreen);
                _timeSpentInScreen = 0;
                break;

            case "FWBackBtn":
                // Leaving the wheel stops both wheel music tracks and clears their flags before
                // the main menu returns.
                PersistentSingleton<UIManager>.Instance.SetMenuState(MenuState.MainMenu);
                
                MusicManager.instance.fortuneTime = false;
                MusicManager.instance.sadTime = false;
                MusicManager.instance.fortuneMusic.Stop();
                MusicManager.instance.sadMusic.Stop();
                
                DeactivateAllPopups();
                
                RevertOriginalLocations();
                CheckTitle();

                Dictionary<string, object> eventValues8 = new Dictionary<string, object>();
                eventValues8.Add("Time", GameManager.Instance.CalculateMinutes(_timeSpentInScreen));
                Analytics.CustomEvent("FortuneWheel", eventValues8);
                _timeSpentInScreen = 0;
                break;

            case "SpinBtn":

                // PlayerPrefs.GetInt returns 0 for a missing key, so with no stored SpinAmount the
                // wheel does not spin and nothing else happens.
                if (PlayerPrefs.GetInt("SpinAmount") > 0)
                {
                    FortuneWheelNew.Instance.StartSpinning();
                    MusicManager.instance.sadTime = false;
                    MusicManager.instance.fortuneTime = false;
                    MusicManager.instance.fortuneMusic.Stop();
                    MusicManager.instance.sadMusic.Stop();
                    _popupActivated = false;

                    Dictionary<string, object> eventValues9 = new Dictionary<string, object>();
                    eventValues9.Add("Fortunewheel Spin", true);
                    Analytics.CustomEvent("Spinned", eventValues9);
                }
                
                break;
            
            case "AdBtn":
                // Hands the ad flow to GameManager; only the start is logged here.
                GameManager.Instance.AdShowing();

                Dictionary<string, object> eventValues10 = new Dictionary<string, object>();
                eventValues10.Add("Ad Started", true);
                Analytics.CustomEvent("Ad Started", eventValues10);

                break;
                
            case "FBButton":
                // Each social button opens a fixed external address with Application.OpenURL; the
                // Dif variants open the same addresses from the difficulty screen.
                Application.OpenURL ("fb://page/000000000000000");
                break;
                
            case "YTButton":
               Application.OpenURL("https://www.youtube.com/channel/UC000000000000000000000");
                break;
                
            case "TButton":
                Application.OpenURL("https://twitter.com/examplestudio");
                break;
                
            case "FTButton":
                Application.OpenURL ("http://examplestudio.example/");
                break;
                
            case "FBButtonDif":
                Application.OpenURL ("fb://page/000000000000000");
                break;
                
            case "YTButtonDif":
               Application.OpenURL("https://www.youtube.com/channel/UC000000000000000000000");
                break;
                
            case "TButtonDif":
                Application.OpenURL("https://twitter.com/examplestudio");
                break;
                
            case "FTButtonDif":
                Application.OpenURL ("http://examplestudio.example/");
                break;
            case "IGButton":
                Application.OpenURL("https://www.instagram.com/examplestudio/");
                break;

            case "IGButtonDif":
                Application.OpenURL("https://www.instagram.com/examplestudio/");
                break;

            #endregion
            #region Fortune Wheel

            // Closing a wheel-screen popup goes through DeactivatePopup, which also sets _canShoot
            // back to true.
            case "PenPopUp":
                DeactivatePopup(FortuneWheelNew.Instance._penPopup);
                break;

            case "SprPopUp":
                DeactivatePopup(FortuneWheelNew.Instance._sprPopup);
                break;

            case "FfPopUp":
                DeactivatePopup(FortuneWheelNew.Instance._ffPopup);
                break;

            case "DxpPopUp":
                break;

            case "PenPopUpIG":
                DeactivatePopup(_penBtnIG);
                break;

            case "SprPopUpIG":
                DeactivatePopup(_sprBtnIG);
                break;

            case "FfPopUpIG":
                DeactivatePopup(_ffBtnIG);
                break;

            case "DxpPopUpIG":
                DeactivatePopup(_dxpBtnIG);
                break;

                #endregion

                #region InvertControlsButton
            case "InvertControlsBtn":
                // Flips the control scheme and then refreshes the menu label; the in-game variant
                // below refreshes the pause menu button instead.
                PlayerControls.Instance.InvertControls();
                SwapInvertButton();
                break;

            case "IGInvertControlsBtn":
                PlayerControls.Instance.InvertControls();
                PauseMenuScript.instance.InitInvertButton();
                break;

                #endregion

                #region "ExitButtons"

            case "ExitButton":
                // Each Exit button quits; each Cancel button closes the exit popup that belongs to
                // the current menu screen.
                Application.Quit();
                break;

            case "CancelExit":
                DeactivateExitPopup();
                break;

            case "ExitButtonScr":
                Application.Quit();
                break;

            case "CancelExitScr":
                DeactivateExitPopup();
                break;

            case "ExitButtonOpt":
                Application.Quit();
                break;

            case "CancelExitOpt":
                DeactivateExitPopup();
                break;

            case "ExitButtonDif":
                Application.Quit();
                break;

            case "CancelExitDif":
                DeactivateExitPopup();
                break;

            case "ExitButtonAch":
                Application.Quit();
                break;

            case "CancelExitAch":
                DeactivateExitPopup();
                break;

            case "ExitButtonFw":
                Application.Quit();
                break;

            case "CancelExitFw":
                DeactivateExitPopup();
                break;
                #endregion

                #region "OfferPopup"

            case "CancelPenOfferPopup":
                // Declining either offer closes the popup and sets the offer's PlayThroughs
                // counter to 10.
                DeactivatePopup(OfferPopup.Instance.OfferPopupObj);
                OfferPopup.Instance.PlayThroughs = 10;
                break;

            case "WatchPenOfferAd":
                // Accepting starts the offer ad, closes the popup and refreshes the hammer image,
                // whose sprite depends on _powerUpAmountForUI.
                OfferPopup.Instance.AdShowing();
                DeactivatePopup(OfferPopup.Instance.OfferPopupObj);
                SetHammerSprite();
                break;

            case "CancelSprOfferPopup":
                
                DeactivatePopup(OfferPopup.Instance.OfferPopupObj);
                OfferPopup.Instance.PlayThroughs = 10;

                Dictionary<string, object> eventValues5 = new Dictionary<string, object>();
                eventValues5.Add("Offer Accept", "no");
                Analytics.CustomEvent("Offer Declined", eventValues5);

                break;

            case "WatchSprOfferAd":
                
                OfferPopup.Instance.AdShowing();

                Dictionary<string, object> eventValues11 = new Dictionary<string, object>();
                eventValues11.Add("Offer Accept", "yes");
                Analytics.CustomEvent("Offer Accepted", eventValues11);
                
                DeactivatePopup(OfferPopup.Instance.OfferPopupObj);
                SetHammerSprite();
                break;
                #endregion

            case "HSBtn":
                // Calls GlobalHighScores on the leaderboard singleton; its status text then
                // appears through Update while the score screen is active.
                GlobalLeaderBoard.Instance.GlobalHighScores();
                break;


        }

    }


    /// <summary>
    /// Applies per-difficulty tuning to GameManager, PlayerControls, Parallax and the spawner, then
    /// resizes the player; it must run after CurrentDifficulty is set.
    /// </summary>
    void SetDifficultyOptions()
    {
        // Refreshes the pause menu sliders first, before the difficulty values below are changed.
        PauseMenuScript.instance.InitSliders();

        if (GameManager.Instance.CurrentDifficulty == GameDifficulties.Easy)
        {
            // Easy keeps the most projectiles (9) and the highest default speed; every difficulty
            // starts GameSpeed at 2 and copies it into startspeed for RetryBtn.
            GameManager.Instance.Defaultspeed = 5;
            GameManager.Instance.GameSpeed = 2f;
            GameManager.Instance.multiplierAdd = 0;
            GameManager.Instance.ProjectileCount = 9;
            GameManager.Instance.startspeed = GameManager.Instance.GameSpeed;

            PlayerControls.Instance._berserkTime = 12;
            PlayerControls.Instance.berserkProjectileLimit = 20;

            TelvalioSpawner.Instance.setMod(4);
        }

        // Medium sets no multiplierAdd, so it keeps whatever value an earlier run or default left;
        // Viking does the same.
        if (GameManager.Instance.CurrentDifficulty == GameDifficulties.Medium)
        {
            GameManager.Instance.Defaultspeed = 4;
            GameManager.Instance.GameSpeed = 2f;
            GameManager.Instance.ProjectileCount = 7;
            GameManager.Instance.startspeed = GameManager.Instance.GameSpeed;

            PlayerControls.Instance._berserkTime = 12;
            PlayerControls.Instance.berserkProjectileLimit = 20;

            Parallax.Instance.ChangeStartingBackGround(3);

            TelvalioSpawner.Instance.setMod(2);

        }

        if (GameManager.Instance.CurrentDifficulty == GameDifficulties.Hard)
        {
            GameManager.Instance.Defaultspeed = 2;
            GameManager.Instance.GameSpeed = 2f;
            GameManager.Instance.multiplierAdd = 0;
            GameManager.Instance.ProjectileCount = 5;
            GameManager.Instance.startspeed = GameManager.Instance.GameSpeed;

            PlayerControls.Instance._berserkTime = 12;
            PlayerControls.Instance.berserkProjectileLimit = 20;

            Parallax.Instance.ChangeStartingBackGround(6);
            
            TelvalioSpawner.Instance.setMod(4);
        }

        if (GameManager.Instance.CurrentDifficulty == GameDifficulties.Viking)
        {
            GameManager.Instance.Defaultspeed = 2;
            GameManager.Instance.GameSpeed = 2f;
            GameManager.Instance.ProjectileCount = 5;
            GameManager.Instance.startspeed = GameManager.Instance.GameSpeed;

            PlayerControls.Instance._berserkTime = 12;
            PlayerControls.Instance.berserkProjectileLimit = 20;

            Parallax.Instance.ChangeStartingBackGround(8);

            TelvalioSpawner.Instance.setMod(4);

        }

        // Scale is reset to 1 before the offset is added so repeated calls do not stack; with
        // ProjectileCount 5 each axis becomes 1 plus 5 times ScaleSubstract.
        GameManager.Instance.Player.transform.localScale = Vector3.one;
        GameManager.Instance.Player.transform.localScale = new Vector2(GameManager.Instance.Player.transform.localScale.x + GameManager.Instance.ScaleSubstract * GameManager.Instance.ProjectileCount, GameManager.Instance.Player.transform.localScale.y + GameManager.Instance.ScaleSubstract * GameManager.Instance.ProjectileCount);

        // Flags GameManager to run its beginning spawn pass for the new run.
        GameManager.Instance._beginningSpawning = true;
        
        if(PlayerControls.Instance._doubleHealth == true)
        {
            SoundManager.instance.PlayShield();
        }
    }

    void Update()
	{

        if (GameManager.Instance.CurrentState == GameState.Gameplay)
        {
            // Format "0" rounds the score to a whole number.
            _playerScoreText.text = GameManager.Instance.PlayerHighScore.ToString("0").ToUpper();
            _shroomText.text = GameMgrPasser.instance._mushroomsInRun.ToString();
            // Hours and minutes are joined without padding, so 1 hour 5 minutes shows as 1:5.
            __gameTimeText.text = GameManager.Instance._gameHours.ToString() + ":" + GameManager.Instance._gameMinutes.ToString();

        }
        // Mirrors the leaderboard status onto the score screen every frame while it is open.
        if (UIManager.Instance.CurrentMenuState == MenuState.ScoreScreen)
        {
            scorestext.text = GlobalLeaderBoard.Instance.mStatus;

        }

        if (GameManager.Instance.CurrentState == GameState.InMenus)
        {
            // The first button has radius 0, so it stays on its saved position; the others circle
            // at radius 4, 3 and 6 with per-frame angle steps of 0.5, 0.75 and 0.25 degrees.
            HoverButton(_go[0], startPos[0], 0, 0);
            HoverButton(_go[1], startPos[1], 4, 0.5f);
            HoverButton(_go[2], startPos[2], 3, 0.75f);
            HoverButton(_go[3], startPos[3], 6, 0.25f);
        }


        if (GameManager.Instance.CurrentState == GameState.InMenus)
        {
            // GetButton is true on every frame the input is held, so the popup is activated
            // repeatedly, which leaves it simply open.
            if (Input.GetButton("Cancel"))
            {
                CheckExitPopup();
            }
            _timeSpentInScreen += Time.deltaTime;
        }

        // Both debug labels show the same string, and only while they are active.
        if(_debugText.IsActive())
        {
            _debugText.text = _debugString;
        }

        if (_debugText2.IsActive())
        {
            _debugText2.text = _debugString;
        }

    }

    /// <summary>
    /// Opens the exit popup that belongs to the current menu screen; any other menu state opens
    /// nothing.
    /// </summary>
    void CheckExitPopup()
    {
        if (UIManager.Instance.CurrentMenuState == MenuState.AchievementScreen)
        {
            ActivatePopup(_achExitPopup);
        }
        else if (UIManager.Instance.CurrentMenuState == MenuState.DifficultySelection)
        {
            ActivatePopup(_difExitPopup);
        }
        else if (UIManager.Instance.CurrentMenuState == MenuState.FortuneWheelScreen)
        {
            ActivatePopup(_fwExitPopup);
        }
        else if (UIManager.Instance.CurrentMenuState == MenuState.MainMenu)
        {
            ActivatePopup(_mainExitPopup);
        }
        else if (UIManager.Instance.CurrentMenuState == MenuState.Options)
        {
            ActivatePopup(_optionsExitPopup);
        }
        else if (UIManager.Instance.CurrentMenuState == MenuState.ScoreScreen)
        {
            ActivatePopup(_srcExitPopup);
        }

    }

    /// <summary>
    /// Closes only the current screen's exit popup, using the same screen-to-popup mapping as
    /// CheckExitPopup.
    /// </summary>
    void DeactivateExitPopup()
    {
        if (UIManager.Instance.CurrentMenuState == MenuState.AchievementScreen)
        {
            DeactivatePopup(_achExitPopup);
        }
        else if (UIManager.Instance.CurrentMenuState == MenuState.DifficultySelection)
        {
            DeactivatePopup(_difExitPopup);
        }
        else if (UIManager.Instance.CurrentMenuState == MenuState.FortuneWheelScreen)
        {
            DeactivatePopup(_fwExitPopup);
        }
        else if (UIManager.Instance.CurrentMenuState == MenuState.MainMenu)
        {
            DeactivatePopup(_mainExitPopup);
        }
        else if (UIManager.Instance.CurrentMenuState == MenuState.Options)
        {
            DeactivatePopup(_optionsExitPopup);
        }
        else if (UIManager.Instance.CurrentMenuState == MenuState.ScoreScreen)
        {
            DeactivatePopup(_srcExitPopup);
        }
    }

    /// <summary>
    /// Hides all six exit popups whatever screen is shown; Start uses it so none is open at launch.
    /// </summary>
    void DeactivateAllExitPopups()
    {
        DeactivatePopup(_achExitPopup);
        DeactivatePopup(_difExitPopup);
        DeactivatePopup(_fwExitPopup);
        DeactivatePopup(_mainExitPopup);
        DeactivatePopup(_optionsExitPopup);
        DeactivatePopup(_srcExitPopup);
    }

	/// <summary>
	/// Picks a title and helmet from the player level in bands of ten, such as level 35 giving
	/// Berserker and helmet 3. A negative level matches no band, so the title is empty and the
	/// helmets keep their previous sprites.
	/// </summary>
	public void CheckTitle()
	{
		string title = String.Empty;

        // The first band covers 0 to 10, eleven levels, while each later band covers ten, such as
        // 11 to 20.
        if (FortuneWheelNew.Instance._dm._playerLvl >= 0 && FortuneWheelNew.Instance._dm._playerLvl <= 10)
        {
            title = "Prospect";
            _mainHelmSprite.sprite = _helmetSprites[0];
            _fwHelmSprite.sprite = _helmetSprites[0];
            _optHelmSprite.sprite = _helmetSprites[0];
            _scrHelmSprite.sprite = _helmetSprites[0];
            _achHelmSprite.sprite = _helmetSprites[0];
            _difHelmSprite.sprite = _helmetSprites[0];
        }
        else if (FortuneWheelNew.Instance._dm._playerLvl >= 11 && FortuneWheelNew.Instance._dm._playerLvl <= 20)
        {
            title = "Combatant";
            _mainHelmSprite.sprite = _helmetSprites[1];
            _fwHelmSprite.sprite = _helmetSprites[1];
            _optHelmSprite.sprite = _helmetSprites[1];
            _scrHelmSprite.sprite = _helmetSprites[1];
            _achHelmSprite.sprite = _helmetSprites[1];
            _difHelmSprite.sprite = _helmetSprites[1];
        }
        else if (FortuneWheelNew.Instance._dm._playerLvl >= 21 && FortuneWheelNew.Instance._dm._playerLvl <= 30)
        {
            title = "Warrior";
            _mainHelmSprite.sprite = _helmetSprites[2];
            _fwHelmSprite.sprite = _helmetSprites[2];
            _optHelmSprite.sprite = _helmetSprites[2];
            _scrHelmSprite.sprite = _helmetSprites[2];
            _achHelmSprite.sprite = _helmetSprites[2];
            _difHelmSprite.sprite = _helmetSprites[2];
        }
        else if (FortuneWheelNew.Instance._dm._playerLvl >= 31 && FortuneWheelNew.Instance._dm._playerLvl <= 40)
        {
            title = "Berserker";
            _mainHelmSprite.sprite = _helmetSprites[3];
            _fwHelmSprite.sprite = _helmetSprites[3];
            _optHelmSprite.sprite = _helmetSprites[3];
            _scrHelmSprite.sprite = _helmetSprites[3];
            _achHelmSprite.sprite = _helmetSprites[3];
            _difHelmSprite.sprite = _helmetSprites[3];
        }

        else if (FortuneWheelNew.Instance._dm._playerLvl >= 41 && FortuneWheelNew.Instance._dm._playerLvl <= 50)
        {
            title = "Hero";
            _mainHelmSprite.sprite = _helmetSprites[4];
            _fwHelmSprite.sprite = _helmetSprites[4];
            _optHelmSprite.sprite = _helmetSprites[4];
            _scrHelmSprite.sprite = _helmetSprites[4];
            _achHelmSprite.sprite = _helmetSprites[4];
            _difHelmSprite.sprite = _helmetSprites[4];
        }
        else if (FortuneWheelNew.Instance._dm._playerLvl >= 51 && FortuneWheelNew.Instance._dm._playerLvl <= 60)
        {
            title = "Legend";
            _mainHelmSprite.sprite = _helmetSprites[5];
            _fwHelmSprite.sprite = _helmetSprites[5];
            _optHelmSprite.sprite = _helmetSprites[5];
            _scrHelmSprite.sprite = _helmetSprites[5];
            _achHelmSprite.sprite = _helmetSprites[5];
            _difHelmSprite.sprite = _helmetSprites[5];
        }
        else if (FortuneWheelNew.Instance._dm._playerLvl >= 61 && FortuneWheelNew.Instance._dm._playerLvl <= 70)
        {
            title = "True Viking";
            _mainHelmSprite.sprite = _helmetSprites[6];
            _fwHelmSprite.sprite = _helmetSprites[6];
            _optHelmSprite.sprite = _helmetSprites[6];
            _scrHelmSprite.sprite = _helmetSprites[6];
            _achHelmSprite.sprite = _helmetSprites[6];
            _difHelmSprite.sprite = _helmetSprites[6];
        }
        else if (FortuneWheelNew.Instance._dm._playerLvl >= 71 && FortuneWheelNew.Instance._dm._playerLvl <= 80)
        {
            title = "Viking Lord";
            _mainHelmSprite.sprite = _helmetSprites[7];
            _fwHelmSprite.sprite = _helmetSprites[7];
            _optHelmSprite.sprite = _helmetSprites[7];
            _scrHelmSprite.sprite = _helmetSprites[7];
            _achHelmSprite.sprite = _helmetSprites[7];
            _difHelmSprite.sprite = _helmetSprites[7];
        }
        else if (FortuneWheelNew.Instance._dm._playerLvl >= 81 && FortuneWheelNew.Instance._dm._playerLvl <= 90)
        {
            title = "High Warlord";
            _mainHelmSprite.sprite = _helmetSprites[8];
            _fwHelmSprite.sprite = _helmetSprites[8];
            _optHelmSprite.sprite = _helmetSprites[8];
            _scrHelmSprite.sprite = _helmetSprites[8];
            _achHelmSprite.sprite = _helmetSprites[8];
            _difHelmSprite.sprite = _helmetSprites[8];
        }
        else if (FortuneWheelNew.Instance._dm._playerLvl >= 91)
        {
            title = "Viking God";
            _mainHelmSprite.sprite = _helmetSprites[9];
            _fwHelmSprite.sprite = _helmetSprites[9];
            _optHelmSprite.sprite = _helmetSprites[9];
            _scrHelmSprite.sprite = _helmetSprites[9];
            _achHelmSprite.sprite = _helmetSprites[9];
            _difHelmSprite.sprite = _helmetSprites[9];
        }

        // The same title is copied to every screen so they stay in step.
        titleText.text = title;
        _optionsTText.text = title;
        _achTText.text = title;
        _difTText.text = title;
        _scoreTText.text = title;
        _fwTText.text = title;

        lvlText.text = "LVL: " + FortuneWheelNew.Instance._dm._playerLvl;
        xpText.text = "LVL: " + FortuneWheelNew.Instance._dm._playerXp;

        _optionsLText.text = "LVL: " + FortuneWheelNew.Instance._dm._playerLvl;
        _achLText.text = "LVL: " + FortuneWheelNew.Instance._dm._playerLvl;
        _difLText.text = "LVL: " + FortuneWheelNew.Instance._dm._playerLvl;
        _scoreLText.text = "LVL: " + FortuneWheelNew.Instance._dm._playerLvl;
        _fwLText.text = "LVL: " + FortuneWheelNew.Instance._dm._playerLvl;
        highScoreXp.text = "LVL: " + FortuneWheelNew.Instance._dm._playerXp;
        ingameXp.text = "LVL: " + FortuneWheelNew.Instance._dm._playerXp;
    }

    /// <summary>
    /// Requests platform sign-in when play starts; the callback ignores the result, so nothing
    /// depends on success.
    /// </summary>
    private void AuthenticatePlayer()
    {
        Action<bool> callback = success =>
        {

        };

        Social.localUser.Authenticate(callback);
    }

    /// <summary>
    /// Showing any popup disables shooting, so a tap on the popup does not fire in the game.
    /// </summary>
    public void ActivatePopup(GameObject _popup)
    {
        _popup.SetActive(true);
        PlayerControls.Instance._canShoot = false;
    }

    /// <summary>
    /// Re-enables shooting whenever any popup closes, even if another popup is still open.
    /// </summary>
    public void DeactivatePopup(GameObject _popup)
    {
        _popup.SetActive(false);
        PlayerControls.Instance._canShoot = true;
    }

    /// <summary>
    /// Hides the four in-game powerup popups and allows shooting again.
    /// </summary>
    public void DeactivateAllPopups()
    {
        _penBtnIG.SetActive(false);
        _sprBtnIG.SetActive(false);
        _ffBtnIG.SetActive(false);
        _dxpBtnIG.SetActive(false);
        PlayerControls.Instance._canShoot = true;
    }

    /// <summary>
    /// Hides the three wheel-screen popups; unlike DeactivateAllPopups it leaves _canShoot
    /// unchanged.
    /// </summary>
    public void DeactivateAllPopupsMenu()
    {
        FortuneWheelNew.Instance._penPopup.SetActive(false);
        FortuneWheelNew.Instance._sprPopup.SetActive(false);
        FortuneWheelNew.Instance._ffPopup.SetActive(false);
    }
    
    public void ShowAmountText(Text _text)
    {
        // Shows one more than the stored boost count, so _boostAmount 2 displays Left 3.
        _text.text = "Left " + (GameManager.Instance._boostAmount+1);
    }

    void SaveOriginalLocations()
    {
        // Reads positions by index into startPos, which must already have at least _go.Length
        // entries.
        for (int i = 0; i < _go.Length; i++)
        {
            startPos[i] = _go[i].transform.position;
        }

    }

    void RevertOriginalLocations()
    {
        for (int i = 0; i < _go.Length; i++)
        {
            _go[i].transform.position = startPos[i];
        }

        _playBtnDegree = 0;
        _optBtnDegree = 0;
        _fwBtnDegree = 0;
        _hsBtnDegree = 0;
    }

    #region HoverButton
    /// <summary>
    /// Places a button on a circle around its rest position, advancing the angle field that matches
    /// the button's name; an unlisted name keeps the angle at 0 and parks the button at radius
    /// distance to the right.
    /// </summary>
    void HoverButton(GameObject _btn, Vector2 _orgLoc, float _radius, float _speed)
    {
        float _selected = 0;

        if (_btn.name == "PlayBtn")
        {
            _playBtnDegree += _speed;
            // Degrees become radians here, so an angle of 90 gives pi/2 and puts the button one
            // radius below its rest point.
            _selected = (_playBtnDegree / 180) * Mathf.PI;
        }
        else if (_btn.name == "HighScoresBtn")
        {
            _hsBtnDegree += _speed;
            _selected = (_hsBtnDegree / 180) * Mathf.PI;
        }
        else if (_btn.name == "OptionsBtn")
        {
            _optBtnDegree += _speed;
            _selected = (_optBtnDegree / 180) * Mathf.PI;
        }
        else if (_btn.name == "fortunebutton")
        {
            _fwBtnDegree += _speed;
            _selected = (_fwBtnDegree / 180) * Mathf.PI;
        }

        // Subtracting the sine makes the angle run clockwise with y pointing up; the angle grows
        // without bound until RevertOriginalLocations resets it.
        _btn.transform.position = new Vector2(_orgLoc.x + (float)Math.Cos(_selected) * _radius, _orgLoc.y - (float)Math.Sin(_selected) * _radius);

    }
    #endregion
    /// <summary>
    /// Maps the wheel result onto the in-game popup: 0 to 45 picks the penetrator, 46 to 90 the
    /// spread, 91 to 100 the third popup; a value such as 60 gives the spread popup.
    /// </summary>
    void SetUpPopUp()
    {
        if (GameManager.Instance._fortunewheelInt >= 0 && GameManager.Instance._fortunewheelInt <= 45)
        {
            _activeButton = _penBtnIG;
        }
        else if (GameManager.Instance._fortunewheelInt > 45 && GameManager.Instance._fortunewheelInt <= 90)
        {
            _activeButton = _sprBtnIG;
        }
        else if (GameManager.Instance._fortunewheelInt > 90 && GameManager.Instance._fortunewheelInt <= 100)
        {
           _activeButton = _ffBtnIG;
        }
    }

    /// <summary>
    /// Uses the same bands as SetUpPopUp, but shows a powerup hammer only while _powerUpAmountForUI
    /// is above 0; the 91 to 100 band and any value outside 0 to 100 show the normal hammer.
    /// </summary>
    public void  SetHammerSprite()
    {
        if (GameManager.Instance._fortunewheelInt >= 0 && GameManager.Instance._fortunewheelInt <= 45)
        {
            if (GameManager.Instance._powerUpAmountForUI > 0)
            {
                _hammerImg.sprite = _penetrator;
            }
            else
            {
                _hammerImg.sprite = _normalHammer;
            }
        }
        else if (GameManager.Instance._fortunewheelInt > 45 && GameManager.Instance._fortunewheelInt <= 90)
        {
            if (GameManager.Instance._powerUpAmountForUI > 0)
            {
                _hammerImg.sprite = _spread;
            }
            else
            {
                _hammerImg.sprite = _normalHammer;
            }
        }
        else
        {
            _hammerImg.sprite = _normalHammer;
        }
    }

    public void SetNormalHammerSprite()
    {
        _hammerImg.sprite = _normalHammer;
    }

    public void SetIndicatorSprites()
    {
        // A stored value of 1 swaps the fly and shoot icons; any other value shows them in normal
        // order.
        if (GameManager.Instance._invertedControlsGM == 1)
        {
            _flyIndicator.sprite = _shootSprite;
            _shootIndicator.sprite = _flySprite;
        }
        else
        {
            _flyIndicator.sprite = _flySprite;
            _shootIndicator.sprite = _shootSprite;
        }
    }

    public void SwapInvertButton()
    {
        // Only a stored value of exactly 1 counts as inverted; any other value shows Normal.
        if (GameManager.Instance._invertedControlsGM == 1)
        {
            _inversionText.text = "Inverted";
        }
        else
        {
            _inversionText.text = "Normal";
        }

    }
}
