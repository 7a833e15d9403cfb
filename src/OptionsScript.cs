using UnityEngine;
using UnityEngine.UI;

public class OptionsScript : MonoBehaviour
{
    public static OptionsScript instance = null;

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
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of an OptionsScript.
            Destroy(gameObject);
        }

        ListenToSliders(_musicSlider, _sfxSlider);
    }

    public void SetSliders()
    {
        SetSliders(_musicSlider, _sfxSlider);
    }

    // moving a slider sets that volume
    public static void ListenToSliders(Slider _music, Slider _sfx)
    {
        _music.onValueChanged.AddListener(delegate(float _value) {
            MusicManager.instance._volume = _value;
        });
        _sfx.onValueChanged.AddListener(delegate(float _value) {
            SoundManager.instance.setVolume(_value);
        });
    }

    // the sliders show the music volume and the SFX mixer's volume
    public static void SetSliders(Slider _music, Slider _sfx)
    {
        _music.value = MusicManager.instance._volume;
        float _sfxVol;
        SoundManager.instance._sfxAm.GetFloat("SfxVol", out _sfxVol);
        _sfx.value = _sfxVol;
    }
}
