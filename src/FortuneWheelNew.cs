/*
 * Runs a prize wheel that decides its reward before it spins and then lets the wheel slow down
 * until the pointer lands on a segment tagged for that reward. StartSpinning spends one stored
 * spin, calls FortuneWheelInit to roll a number and switch the matching power-up flags on the game
 * manager and player, and arms a countdown. While the spin flag is set, Update calls SpinWheel
 * each frame. SpinWheel turns the background, eases the speed down in the last five seconds and,
 * in the last two, stops once a raycast from the pointer hits a collider whose tag matches the
 * rolled band. The game manager's fortune wheel value links the choice to the stopping test, so
 * PickNewOne rewrites it whenever it swaps the reward.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using UnityEngine.Advertisements;

public class FortuneWheelNew : MonoBehaviour
{
    //Variáveis
    [SerializeField] private GameObject _pointer;
    /// <summary>
    /// The object rotated about the z axis in SpinWheel.
    /// </summary>
    [SerializeField] private GameObject _backGround;
    /// <summary>
    /// One of these is stored in _showablePopup when the reward is chosen; Start hides all three.
    /// </summary>
    [SerializeField] public GameObject _penPopup, _sprPopup, _ffPopup;
    /// <summary>
    /// Set by FortuneWheelInit or PickNewOne before a spin and handed to Menus.ActivatePopup when
    /// the wheel stops; null before the first spin.
    /// </summary>
    private GameObject _showablePopup;
    /// <summary>
    /// True from StartSpinning until SpinWheel finds its target; while true, Update keeps spinning
    /// and StartSpinning does nothing.
    /// </summary>
    public bool _spinning;
    [SerializeField] public float _speed;
    /// <summary>
    /// Working copy of _speed that SpinWheel lowers; the wheel turns _useSpeed * 20 degrees per
    /// second, so 10 gives 200 degrees per second.
    /// </summary>
    public float _useSpeed;
    /// <summary>
    /// Length of a spin in seconds; with 8, slowing starts after 3 seconds and target checks after
    /// 6.
    /// </summary>
    [SerializeField] private float _spinTime;
    /// <summary>
    /// Counts down during a spin and is reset from _spinTime at each start.
    /// </summary>
    private float _spinTimer;
    [SerializeField] public Text _spinAmountText;
    public DataManager _dm;

    public static FortuneWheelNew Instance = null;

    //Inicialização das variáveis
    private void Start()
    {
        // The countdown and speed must be primed here so the first spin starts from the configured
        // values.
        _spinTimer = _spinTime;
        _useSpeed = _speed;
        _spinning = false;
        _penPopup.SetActive(false);
        _sprPopup.SetActive(false);
        _ffPopup.SetActive(false);
    }
    private void Awake()
    {
        //Check if instance already exists

        if (Instance == null)

        {
            //if not, set instance to this
            Instance = this;

        }

        //If instance already exists and it's not this:

        else if (Instance != this)
        {


            //Then destroy this. This enforces our setup.
            Destroy(gameObject);
        }

    }
    /// <summary>
    /// Refreshes the displayed count each time the wheel is enabled; PlayerPrefs returns 0 for a
    /// key that was never saved.
    /// </summary>
    private void OnEnable()
    {
        _spinAmountText.text = PlayerPrefs.GetInt("SpinAmount").ToString();
    }
    // Método chamado a cada frame enquanto a Fortune Wheel estiver rodando
    void Update()
    {
        if (_spinning == true)
        {
            // The countdown is read by SpinWheel through the field itself, so it has to be updated
            // before the call.
            _spinTimer -= Time.deltaTime;
            SpinWheel(_spinTimer);
        }
    }

    //Gira a fortune wheel
    void SpinWheel(float _spinTime)
    {
        // In the last five seconds the speed drops by 3 per second; from 5 to 2 seconds left that
        // removes 9, so a base speed of 10 is near 1 when target checks begin.
        if (_spinTimer < 5)
        {
            _useSpeed -= 3 * Time.deltaTime;
        }
        // The bands here must match FortuneWheelInit so the tag looked for is the reward already
        // granted: 0-45 "Pene", 46-90 "Spread", 91-100 "Shield".
        if (_spinTimer < 2)
        {
            if (PersistentSingleton<GameManager>.Instance._fortunewheelInt >= 0 && PersistentSingleton<GameManager>.Instance._fortunewheelInt <= 45)
            {
                if (TargetCheck("Pene") == true)
                {
                    // Zeroing the speed makes the rotation below a no-op on this frame.
                    _useSpeed = 0;
                    SoundManager.instance.PlayFWSound();
                    MusicManager.instance.fortuneMusic.Play();
                    MusicManager.instance.fortuneTime = true;
                    // The shared popup flag keeps a second popup from opening while one is already
                    // up.
                    if (!Menus.Instance._popupActivated)
                    {
                        Menus.Instance._popupActivated = true;
                        Menus.Instance.ActivatePopup(_showablePopup);
                    }
                    // Clearing the flag stops Update from driving the wheel further.
                    _spinning = false;
                }
            }
            else if (PersistentSingleton<GameManager>.Instance._fortunewheelInt > 45 && PersistentSingleton<GameManager>.Instance._fortunewheelInt <= 90)
            {
                if (TargetCheck("Spread") == true)
                {
                    _useSpeed = 0;
                    SoundManager.instance.PlayFWSound();
                    MusicManager.instance.fortuneTime = true;
                    MusicManager.instance.fortuneMusic.Play();
                    if (!Menus.Instance._popupActivated)
                    {
                        Menus.Instance.ActivatePopup(_showablePopup);
                        Menus.Instance._popupActivated = true;
                    }
                    _spinning = false;
                }
            }
            else if (PersistentSingleton<GameManager>.Instance._fortunewheelInt > 90 && PersistentSingleton<GameManager>.Instance._fortunewheelInt <= 100)
            {
                if (TargetCheck("Shield") == true)
                {
                    _useSpeed = 0;
                    SoundManager.instance.PlayFWSound();
                    // The shield reward plays the sad music instead of the fortune music.
                    MusicManager.instance.sadTime = true;
                    MusicManager.instance.sadMusic.Play();
                    if (!Menus.Instance._popupActivated)
                    {
                        Menus.Instance.ActivatePopup(_showablePopup);
                        Menus.Instance._popupActivated = true;
                    }
                    _spinning = false;
                }
            }
        }
        // Runs on every call, so the wheel keeps turning at the current speed on frames where no
        // target is found.
        _backGround.transform.Rotate(0, 0, _useSpeed * 20 * Time.deltaTime);
    }

    //Adquire a referência do target com o qual o ponteiro colidiu
    private bool TargetCheck(string _wantedTarget)
    {
        // Casts from the pointer straight up with no distance limit; only the first collider hit
        // is examined.
        RaycastHit2D _hit = Physics2D.Raycast(_pointer.transform.position, Vector2.up);
        // RaycastHit2D converts to false when nothing was hit, which also returns false.
        if (_hit)
        {
            if (_hit.collider.gameObject.tag == _wantedTarget)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
            return false;
    }

    /// <summary>
    /// Public entry point for a spin; calls made while a spin is running are ignored.
    /// </summary>
    public void StartSpinning()
    {
        if (!_spinning)
        {
            _useSpeed = _speed;
            // Runs before the countdown and flag are set, so the band value and popup are ready
            // before SpinWheel first reads them.
            FortuneWheelInit();
            _spinTimer = _spinTime;
            // Spends one stored spin and shows the new count.
            int _spinValue = PlayerPrefs.GetInt("SpinAmount");
            _spinValue--;
            PlayerPrefs.SetInt("SpinAmount", _spinValue);
            _spinAmountText.text = PlayerPrefs.GetInt("SpinAmount").ToString();
            _spinning = true;
        }
    }

    /// <summary>
    /// Rolls the reward and applies it at once, before the wheel moves. Example: a roll of 30 with
    /// penetration off turns penetration on, clears the other three flags and selects the
    /// penetration popup and button; with penetration already on, PickNewOne substitutes another
    /// reward.
    /// </summary>
    private void FortuneWheelInit()
    {
        
        PersistentSingleton<GameManager>.Instance.powerupExists = true;
        // The integer Random.Range excludes its upper bound, giving 0 to 99: 46 values for the
        // first band, 45 for the second and 9 for the third, so 100 is never drawn.
        PersistentSingleton<GameManager>.Instance._fortunewheelInt = UnityEngine.Random.Range(0, 100);
        // Each spin also grants three boosts, mirrored for the UI and saved under
        // "ProjectileBoostAmount".
        PersistentSingleton<GameManager>.Instance._boostAmount = 3;
        PersistentSingleton<GameManager>.Instance._powerUpAmountForUI = 3;
        PlayerPrefs.SetInt("ProjectileBoostAmount", PersistentSingleton<GameManager>.Instance._powerUpAmountForUI);
        if (PersistentSingleton<GameManager>.Instance._fortunewheelInt >= 0 && PersistentSingleton<GameManager>.Instance._fortunewheelInt <= 45)
        {
            // A reward is granted only when not already active; each grant also switches the other
            // three flags off, so one of them stays on.
            if (PersistentSingleton<GameManager>.Instance.projectilePenetration == false)
            {
                PlayerControls.Instance._doubleHealth = false;
                PlayerControls.Instance._doubleXp = false;
                PersistentSingleton<GameManager>.Instance.spreadingProjectiles = false;
                PersistentSingleton<GameManager>.Instance.projectilePenetration = true;

                // The popup, sound index and in-game button are chosen together so they match the
                // granted reward.
                _showablePopup = _penPopup;
                SoundManager.instance.fwSoundIndex = 0;
                Menus.Instance._activeButton = Menus.Instance._penBtnIG;
            }
            else
            {
                PickNewOne();
            }
        }
        else if (PersistentSingleton<GameManager>.Instance._fortunewheelInt > 45 && PersistentSingleton<GameManager>.Instance._fortunewheelInt <= 90)
        {
            if (PersistentSingleton<GameManager>.Instance.spreadingProjectiles == false)
            {
                PlayerControls.Instance._doubleHealth = false;
                PlayerControls.Instance._doubleXp = false;
                PersistentSingleton<GameManager>.Instance.spreadingProjectiles = true;
                PersistentSingleton<GameManager>.Instance.projectilePenetration = false;

                _showablePopup = _sprPopup;
                SoundManager.instance.fwSoundIndex = 1;
                Menus.Instance._activeButton = Menus.Instance._sprBtnIG;
            }
            else
            {
                PickNewOne();
            }
        }
        else if (PersistentSingleton<GameManager>.Instance._fortunewheelInt > 90 && PersistentSingleton<GameManager>.Instance._fortunewheelInt <= 100)
        {
            if (PlayerControls.Instance._doubleHealth == false)
            {
                PlayerControls.Instance._doubleHealth = true;
                PlayerControls.Instance._doubleXp = false;
                PersistentSingleton<GameManager>.Instance.spreadingProjectiles = false;
                PersistentSingleton<GameManager>.Instance.projectilePenetration = false;

                _showablePopup = _ffPopup;
                SoundManager.instance.fwSoundIndex = 3;
                Menus.Instance._activeButton = Menus.Instance._ffBtnIG;
            }
            else
            {
                PickNewOne();
            }
        }
        // Called last so the saved upgrade reflects the final flags, including any swap made by
        // PickNewOne.
        PersistentSingleton<GameManager>.Instance.SetUpgradeInPP();
    }

    /// <summary>
    /// Replaces a reward that is already active with one of the other two. The flags are tested in
    /// order, penetration, then spreading, then double health, and the first true one decides.
    /// </summary>
    private void PickNewOne()
    {
        if(PersistentSingleton<GameManager>.Instance.projectilePenetration == true)
        {
            // Range(0, 60) gives 0 to 59, so values below 10 give the shield 10 chances in 60, one
            // in six; otherwise spreading is granted.
            int _randomShield = UnityEngine.Random.Range(0, 60);
            if (_randomShield >= 0 && _randomShield < 10)
            {
                PlayerControls.Instance._doubleHealth = true;
                PersistentSingleton<GameManager>.Instance.spreadingProjectiles = false;
                PlayerControls.Instance._doubleXp = false;
                PersistentSingleton<GameManager>.Instance.projectilePenetration = false;
                SoundManager.instance.fwSoundIndex = 3;
                // Moves the band value into the 91-100 band so SpinWheel looks for the "Shield"
                // tag.
                PersistentSingleton<GameManager>.Instance._fortunewheelInt = 95;
                _showablePopup = _ffPopup;
                Menus.Instance._activeButton = Menus.Instance._ffBtnIG;
            }
            else
            {
                PersistentSingleton<GameManager>.Instance.spreadingProjectiles = true;
                PlayerControls.Instance._doubleXp = false;
                PlayerControls.Instance._doubleHealth = false;
                PersistentSingleton<GameManager>.Instance.projectilePenetration = false;
                SoundManager.instance.fwSoundIndex = 1;
                // 65 lies in the 46-90 band, so SpinWheel looks for "Spread".
                PersistentSingleton<GameManager>.Instance._fortunewheelInt = 65;
                _showablePopup = _sprPopup;
                Menus.Instance._activeButton = Menus.Instance._sprBtnIG;
            }
        }
        else if(PersistentSingleton<GameManager>.Instance.spreadingProjectiles == true)
        {
            // Same one-in-six shield chance; otherwise penetration replaces spreading.
            int _randomShield = UnityEngine.Random.Range(0, 60);
            if (_randomShield >= 0 && _randomShield < 10)
            {
                PlayerControls.Instance._doubleHealth = true;
                PersistentSingleton<GameManager>.Instance.spreadingProjectiles = false;
                PlayerControls.Instance._doubleXp = false;
                PersistentSingleton<GameManager>.Instance.projectilePenetration = false;
                SoundManager.instance.fwSoundIndex = 3;
                PersistentSingleton<GameManager>.Instance._fortunewheelInt = 95;
                _showablePopup = _ffPopup;
                Menus.Instance._activeButton = Menus.Instance._ffBtnIG;
            }
            else
            {
                PersistentSingleton<GameManager>.Instance.spreadingProjectiles = false;
                PlayerControls.Instance._doubleXp = false;
                PlayerControls.Instance._doubleHealth = false;
                PersistentSingleton<GameManager>.Instance.projectilePenetration = true;
                SoundManager.instance.fwSoundIndex = 0;
                // 25 lies in the 0-45 band, so SpinWheel looks for "Pene".
                PersistentSingleton<GameManager>.Instance._fortunewheelInt = 25;
                _showablePopup = _penPopup;
                Menus.Instance._activeButton = Menus.Instance._penBtnIG;
            }
        }
        else if(PlayerControls.Instance._doubleHealth == true)
        {
            // Range(0, 90) gives 0 to 89, so below 45 is an even split between spreading and
            // penetration.
            int _randomShield = UnityEngine.Random.Range(0, 90);
            if (_randomShield >= 0 && _randomShield < 45)
            {
                PlayerControls.Instance._doubleXp = false;
                PersistentSingleton<GameManager>.Instance.spreadingProjectiles = true;
                PlayerControls.Instance._doubleHealth = false;
                PersistentSingleton<GameManager>.Instance.projectilePenetration = false;
                SoundManager.instance.fwSoundIndex = 1;
                PersistentSingleton<GameManager>.Instance._fortunewheelInt = 65;
                _showablePopup = _sprPopup;
                Menus.Instance._activeButton = Menus.Instance._sprBtnIG;
            }
            else
            {
                PersistentSingleton<GameManager>.Instance.spreadingProjectiles = false;
                PlayerControls.Instance._doubleXp = false;
                PlayerControls.Instance._doubleHealth = false;
                PersistentSingleton<GameManager>.Instance.projectilePenetration = true;
                SoundManager.instance.fwSoundIndex = 0;
                PersistentSingleton<GameManager>.Instance._fortunewheelInt = 25;
                _showablePopup = _penPopup;
                Menus.Instance._activeButton = Menus.Instance._penBtnIG;
            }
        }
    }
}
