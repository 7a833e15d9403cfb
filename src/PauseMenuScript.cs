using UnityEngine;
using UnityEngine.UI;

public class PauseMenuScript : MonoBehaviour
{
    public static PauseMenuScript instance = null;

    [SerializeField]
    private GameObject _pauseMenu;
    [SerializeField]
    private Text _inversionText;
    [SerializeField]
    private Slider _musicSlider;
    [SerializeField]
    private Slider _sfxSlider;

    void Awake()
    {
        //Check if instance already exists
        if (instance == null)
        {
            //if not, set instance to this
            instance = this;
        }
        //If instance already exists and it's not this:
        else if (instance != this)
        {
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a PauseMenuScript.
            Destroy(gameObject);
        }

        OptionsScript.ListenToSliders(_musicSlider, _sfxSlider);
    }

    void Start()
    {
        _pauseMenu.SetActive(false);
    }

    void Update()
    {
        // a run that ends or goes on from the pause takes the menu away
        if (GameManager.Instance.CurrentState != GameState.Pause)
        {
            CancelPause();
        }
    }

    public void InitPauseMenu()
    {
        _pauseMenu.SetActive(true);
        InitInvertButton();
        InitSliders();
    }

    public void CancelPause()
    {
        _pauseMenu.SetActive(false);
    }

    public void InitInvertButton()
    {
        if (GameManager.Instance._invertedControlsGM == 1)
        {
            _inversionText.text = "Inverted";
        }
        else
        {
            _inversionText.text = "Normal";
        }
    }

    public void InitSliders()
    {
        OptionsScript.SetSliders(_musicSlider, _sfxSlider);
    }
}
