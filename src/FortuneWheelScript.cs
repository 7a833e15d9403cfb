/*
 * Runs a prize wheel that decides the reward before it spins, picks a marker object on the wheel
 * for it, and stops once the pointer is close enough to that marker. A spin starts from
 * StartSpinning, which spends one stored spin, or from the F key, which does not; both set speed
 * to 30 and call FortuneWheelInit. FortuneWheelInit rolls the game manager's fortune wheel value,
 * switches the matching power-up flags, and chooses endPoint, the popup and the sound index,
 * falling back to PickNewOne when that reward is already active. Update then moves temp toward
 * zero each frame and calls spinWheel, which lowers speed while temp is between 5 and 3 and, with
 * temp in (0, 3], stops when the pointer is near endPoint. The rolled value is read again at the
 * stop to choose music, so PickNewOne rewrites it to match the reward it substitutes.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using UnityEngine.Advertisements;

public class FortuneWheelScript : MonoBehaviour
{
    //Vector das posições que o ponteiro para seguir na wheel
    public GameObject[] _fwPoints;

    //GameObject do ponteiro e da wheel
    public GameObject _pointer, _backGround;

    //informações para calcular a velocidade da wheel
    Vector2 startPos, endPos;
    private float _distance, startTime, timeDifference;

    /// <summary>
    /// The wheel turns speed * 20 degrees per second, so the starting 30 gives 600 degrees per
    /// second.
    /// </summary>
    public float speed; //velocidade inicial da wheel
    /// <summary>
    /// While true, Update drives the wheel and neither the F key nor StartSpinning can start a new
    /// spin.
    /// </summary>
    public bool spinning; //informação HSPT se a wheel está girando ou não

    /// <summary>
    /// Null until the first reward is chosen; spinWheel skips the stop test while it is null.
    /// </summary>
    private GameObject endPoint; //endPoint para onde o ponteiro vai apontar
    /// <summary>
    /// Serves as the time left in the spin: 5 after StartSpinning, 30 after the F key.
    /// </summary>
    public float temp; //Informação temporária onde vai ser pego o valor temporário da speed que se manipula para girar a wheel

    public float maxval;

    public DataManager _dm; //Referencia para amanger
    public Text _spinAmountText;

    /// <summary>
    /// Start hides all four; _showablePopup takes one of the first three when the reward is chosen.
    /// </summary>
    public GameObject _penPopup, _sprPopup, _ffPopup, _dxpPopup;
    public GameObject _showablePopup;

    public static FortuneWheelScript Instance = null;

    private void Start()
    {
        // Starting idle lets the first F press or StartSpinning call begin a spin.
        spinning = false;
        _penPopup.SetActive(false);
        _sprPopup.SetActive(false);
        _ffPopup.SetActive(false);
        _dxpPopup.SetActive(false);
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

    private void Update()
    {
        // Starting from the key sets temp to 30, so the wheel runs at full speed for about 25
        // seconds before the slowdown band is reached, and no stored spin is used.
        if (spinning == false && Input.GetKeyDown(KeyCode.F))
        {
            speed = 30;

            if (speed != 0f)
            {
                FortuneWheelInit();
                // The same statement also sets temp to 30 on this path.
                temp = speed; //Sincroniza os valores da velocidade e do temporário
                spinning = true; //Indica que a fortune wheel começou a girar
            }
            
        }

        // After a stop, speed is 0 and spinning is false, so this block stops running.
        if(speed != 0f && spinning)
        {
            // Moves temp one frame's time toward zero; once it crosses, it alternates around zero,
            // e.g. 0.01 then -0.006 then 0.01 at 0.016 s frames, so frames where it is positive
            // keep the stop test live.
            if( temp < 0)
            {
                temp += Time.deltaTime;
            }
            else
            {
                temp -= Time.deltaTime;
            }
            spinWheel(temp);
        }
        
    }

    /// <summary>
    /// PlayerPrefs returns 0 for a key that was never saved.
    /// </summary>
    private void OnEnable()
    {
        _spinAmountText.text = PlayerPrefs.GetInt("SpinAmount").ToString();
    }

    //método para girar a roda da fortuna
    void spinWheel(float _spinTime)
    {
        // While temp falls from 5 to 3 the speed drops by about 20, e.g. from 30 to 10, which is
        // 200 degrees per second during the stop window.
        if (_spinTime <= 5 && _spinTime > 3)
        {
            speed -= 10 * Time.deltaTime;
        }
        // Matching band for negative temp, where speed rises by 10 per second instead.
        if (_spinTime >= -5 && _spinTime < -3)
        {
            speed += 10 * Time.deltaTime;
        }

        // The stop test runs only with temp between 0 and 3 and a marker chosen.
        if (_spinTime <= 3 && _spinTime > 0)
        {
            if(endPoint != null)
            {
                // Both points use the pointer's y, so this measures only the horizontal gap, which
                // must be 8 units or less.
                if (Vector2.Distance(new Vector2(_pointer.transform.position.x, _pointer.transform.position.y), new Vector2(endPoint.transform.position.x, _pointer.transform.position.y)) <= 8 )
                {
                    // Both points use the pointer's x, so this measures only the vertical gap,
                    // allowed up to 250 units.
                    if (Vector2.Distance(new Vector2(_pointer.transform.position.x, _pointer.transform.position.y), new Vector2(_pointer.transform.position.x, endPoint.transform.position.y)) <= 250 )
                    {
                        speed = 0;
                        // Clearing spinning ends the Update loop, and with speed 0 the rotation
                        // below does nothing this frame.
                        spinning = false;
                        SoundManager.instance.PlayFWSound();
                        // Music follows the band of the rolled value: 91-100 plays the sad music,
                        // the two lower bands the fortune music; the popup opens only if none is
                        // flagged as active.
                        if (PersistentSingleton<GameManager>.Instance._fortunewheelInt > 90 && PersistentSingleton<GameManager>.Instance._fortunewheelInt <= 100)
                        {
                            MusicManager.instance.sadMusic.Play();
                            MusicManager.instance.sadTime = true;
                            if (!Menus.Instance._popupActivated)
                            {
                                Menus.Instance._popupActivated = true;
                                Menus.Instance.ActivatePopup(_showablePopup);
                            }
                        }
                        else if (PersistentSingleton<GameManager>.Instance._fortunewheelInt >= 0 && PersistentSingleton<GameManager>.Instance._fortunewheelInt <= 45)
                        {
                            MusicManager.instance.fortuneTime = true;
                            MusicManager.instance.fortuneMusic.Play();
                            if (!Menus.Instance._popupActivated)
                            {
                                Menus.Instance.ActivatePopup(_showablePopup);
                                Menus.Instance._popupActivated = true;
                            }
                            
                        }
                        else if (PersistentSingleton<GameManager>.Instance._fortunewheelInt > 45 && PersistentSingleton<GameManager>.Instance._fortunewheelInt <= 90)
                        {
                            MusicManager.instance.fortuneTime = true;
                            MusicManager.instance.fortuneMusic.Play();
                            if (!Menus.Instance._popupActivated)
                            {
                                Menus.Instance.ActivatePopup(_showablePopup);
                                Menus.Instance._popupActivated = true;
                            }
                        }
                        
                    }
                }
            }
            
        }

        

        // Runs on every call, so the wheel keeps turning at the current speed on frames where the
        // stop test fails.
        _backGround.transform.Rotate(0, 0, speed * 20 * Time.deltaTime);
        
    }


    /// <summary>
    /// Rolls the reward and its stop marker before the wheel moves. Example: a roll of 33 with
    /// penetration off falls in the 21-45 band, turns penetration on, clears the other flags and
    /// aims at marker 4; a roll of 95 with double health off aims at marker 1.
    /// </summary>
    private void FortuneWheelInit()
    {
        PersistentSingleton<GameManager>.Instance.powerupExists = true;
        // The integer Random.Range excludes 100, so rolls run 0 to 99; the 91-100 band covers only
        // 9 values.
        PersistentSingleton<GameManager>.Instance._fortunewheelInt = UnityEngine.Random.Range(0, 100);
        // Each spin also grants three boosts, saved under "ProjectileBoostAmount" for the UI.
        PersistentSingleton<GameManager>.Instance._boostAmount = 3;
        PersistentSingleton<GameManager>.Instance._powerUpAmountForUI = 3;
        PlayerPrefs.SetInt("ProjectileBoostAmount", PersistentSingleton<GameManager>.Instance._powerUpAmountForUI);
        // The penetration reward is split over two bands, 0-20 and 21-45, that only differ in
        // which marker the wheel stops at.
        if (PersistentSingleton<GameManager>.Instance._fortunewheelInt >= 0 && PersistentSingleton<GameManager>.Instance._fortunewheelInt <= 20)
        {
            if(PersistentSingleton<GameManager>.Instance.projectilePenetration == false)
            {
                PlayerControls.Instance._doubleHealth = false;
                PlayerControls.Instance._doubleXp = false;
                PersistentSingleton<GameManager>.Instance.spreadingProjectiles = false;
                PersistentSingleton<GameManager>.Instance.projectilePenetration = true;

                // Range(2, 4) excludes 4, so this picks marker 2 or 3.
                endPoint = _fwPoints[UnityEngine.Random.Range(2, 4)];
                SoundManager.instance.fwSoundIndex = 0;
                _showablePopup = _penPopup;
                Menus.Instance._activeButton = Menus.Instance._penBtnIG;
            }
            else
            {
                PickNewOne();
            } 
        }
        else if (PersistentSingleton<GameManager>.Instance._fortunewheelInt > 20 && PersistentSingleton<GameManager>.Instance._fortunewheelInt <= 45)
        {
            // As in every grant here, the reward is given only when not already active, and the
            // other three flags are switched off.
            if (PersistentSingleton<GameManager>.Instance.projectilePenetration == false)
            {
                PlayerControls.Instance._doubleHealth = false;
                PlayerControls.Instance._doubleXp = false;
                PersistentSingleton<GameManager>.Instance.spreadingProjectiles = false;
                PersistentSingleton<GameManager>.Instance.projectilePenetration = true;
                endPoint = _fwPoints[4];
                SoundManager.instance.fwSoundIndex = 0;
                _showablePopup = _penPopup;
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
                PersistentSingleton<GameManager>.Instance.spreadingProjectiles = true;
                PlayerControls.Instance._doubleXp = false;
                PlayerControls.Instance._doubleHealth = false;
                PersistentSingleton<GameManager>.Instance.projectilePenetration = false;
                // Range(5, 7) picks marker 5 or 6.
                endPoint = _fwPoints[UnityEngine.Random.Range(5, 7)];
                SoundManager.instance.fwSoundIndex = 1;
                _showablePopup = _sprPopup;
                Menus.Instance._activeButton = Menus.Instance._sprBtnIG;
            }
            else
            {
                PickNewOne();
            }
        }

        else if (PersistentSingleton<GameManager>.Instance._fortunewheelInt > 90 && PersistentSingleton<GameManager>.Instance._fortunewheelInt <= 100)
        {
            if(PlayerControls.Instance._doubleHealth == false)
            {
                PlayerControls.Instance._doubleHealth = true;
                PersistentSingleton<GameManager>.Instance.spreadingProjectiles = false;
                PlayerControls.Instance._doubleXp = false;
                PersistentSingleton<GameManager>.Instance.projectilePenetration = false;

                // The shield reward always stops at marker 1.
                endPoint = _fwPoints[1];
                SoundManager.instance.fwSoundIndex = 3;
                _showablePopup = _ffPopup;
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
    /// Replaces an active reward with one of the other two, testing penetration, then spreading,
    /// then double health; the first true flag decides. Each branch also sets the marker and
    /// rewrites the rolled value so the music at the stop matches.
    /// </summary>
    public void PickNewOne()
    {

        if (PersistentSingleton<GameManager>.Instance.projectilePenetration == true)
        {
            // Range(0, 60) gives 0 to 59, so below 10 gives the shield a one-in-six chance;
            // otherwise spreading is granted.
            int _randomShield = UnityEngine.Random.Range(0, 60);
            if (_randomShield >= 0 && _randomShield < 10)
            {
                PlayerControls.Instance._doubleHealth = true;
                PersistentSingleton<GameManager>.Instance.spreadingProjectiles = false;
                PlayerControls.Instance._doubleXp = false;
                PersistentSingleton<GameManager>.Instance.projectilePenetration = false;
                endPoint = _fwPoints[1];
                SoundManager.instance.fwSoundIndex = 3;
                // 95 lies in the 91-100 band, so the stop plays the sad music.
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
                endPoint = _fwPoints[UnityEngine.Random.Range(5, 7)];
                SoundManager.instance.fwSoundIndex = 1;
                // 55 lies in the 46-90 band, matching the spreading reward.
                PersistentSingleton<GameManager>.Instance._fortunewheelInt = 55;
                _showablePopup = _sprPopup;
                Menus.Instance._activeButton = Menus.Instance._sprBtnIG;
            }
        }
        else if (PersistentSingleton<GameManager>.Instance.spreadingProjectiles == true)
        {
            // Same one-in-six shield chance; otherwise penetration replaces spreading.
            int _randomShield = UnityEngine.Random.Range(0, 60);
            if (_randomShield >= 0 && _randomShield < 10)
            {
                PlayerControls.Instance._doubleHealth = true;
                PersistentSingleton<GameManager>.Instance.spreadingProjectiles = false;
                PlayerControls.Instance._doubleXp = false;
                PersistentSingleton<GameManager>.Instance.projectilePenetration = false;
                endPoint = _fwPoints[1];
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
                endPoint = _fwPoints[UnityEngine.Random.Range(2, 4)];
                SoundManager.instance.fwSoundIndex = 0;
                // 25 lies in the 0-45 band, matching the penetration reward.
                PersistentSingleton<GameManager>.Instance._fortunewheelInt = 25;
                _showablePopup = _penPopup;
                Menus.Instance._activeButton = Menus.Instance._penBtnIG;
            }
        }
        else if (PlayerControls.Instance._doubleHealth == true)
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
                endPoint = _fwPoints[UnityEngine.Random.Range(5, 7)];
                SoundManager.instance.fwSoundIndex = 1;
                PersistentSingleton<GameManager>.Instance._fortunewheelInt = 55;
                _showablePopup = _sprPopup;
                Menus.Instance._activeButton = Menus.Instance._sprBtnIG;
            }
            else
            {
                PersistentSingleton<GameManager>.Instance.spreadingProjectiles = false;
                PlayerControls.Instance._doubleXp = false;
                PlayerControls.Instance._doubleHealth = false;
                PersistentSingleton<GameManager>.Instance.projectilePenetration = true;
                endPoint = _fwPoints[UnityEngine.Random.Range(2, 4)];
                SoundManager.instance.fwSoundIndex = 0;
                PersistentSingleton<GameManager>.Instance._fortunewheelInt = 25;
                _showablePopup = _penPopup;
                Menus.Instance._activeButton = Menus.Instance._penBtnIG;
            }
        }
    }

    /// <summary>
    /// Public entry point; calls made while a spin is running are ignored.
    /// </summary>
    public void StartSpinning()
    {
        if (!spinning)
        {
            speed = 30;

            if (speed != 0f)
            {
                // Runs before spinning is set, so endPoint and the popup are ready before
                // spinWheel reads them.
                FortuneWheelInit();
                // With temp at 5 the slowdown starts at once: speed falls from 30 to about 10 over
                // two seconds, then the stop test runs.
                temp = 5;
                // Spends one stored spin and shows the new count.
                int _spinValue = PlayerPrefs.GetInt("SpinAmount");
                _spinValue--;
                PlayerPrefs.SetInt("SpinAmount", _spinValue);
                _spinAmountText.text = PlayerPrefs.GetInt("SpinAmount").ToString();
                spinning = true; //Indica que a fortune wheel começou a girar
            }
        }
        
    }
}
