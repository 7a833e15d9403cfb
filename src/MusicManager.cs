using UnityEngine;
using UnityEngine.Audio;

public class MusicManager : MonoBehaviour
{
    public static MusicManager instance = null;

    public AudioSource coreMusic;
    public AudioSource soloandbrass;
    public AudioSource epicMusic;
    public AudioSource cloudmusic;
    public AudioSource fortuneMusic;
    public AudioSource sadMusic;
    public AudioMixer _musicAm;

    public float _volume;
    public bool fortuneTime;
    public bool sadTime;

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
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a MusicManager.
            Destroy(gameObject);
        }
    }

    void Start()
    {
        // the four layers play together; their volumes bring them in and out
        coreMusic.Play();
        soloandbrass.Play();
        epicMusic.Play();
        cloudmusic.Play();
    }

    void Update()
    {
        _musicAm.SetFloat("MusicVol", _volume);
    }
}
