/*
 * Plays the game's sound effects through a singleton that stays alive across scene loads. Other
 * code calls instance.PlayX methods, and each one picks a clip, often at random, and plays it as a
 * one-shot on its own AudioSource. The shield hum is the exception: PlayShield sets its volume
 * from the mixer's SfxVol parameter, and setting _reduceVolume makes Update fade it out frame by
 * frame.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;

public class SoundManager : MonoBehaviour
{

    Dictionary<string, AudioClip> _backGroundMusics;
    public float _volume;

    public AudioSource Deathsounds;
    public AudioSource Projectilesounds;
    public AudioSource Collectsounds;
    public AudioSource Berserksounds;
    public AudioSource Plopsounds;
    public AudioSource planetlaughs;
    public AudioSource planethits;
    public AudioSource vikingdeathsounds;
    public AudioSource FWSource;

    public AudioClip[] deathsoundeffects;
    public AudioClip[] planethiteffects;
    public AudioClip[] planetlaugheffects;
    public AudioClip[] vikingDeathSounds;
    public AudioClip[] fwSounds;
    /// <summary>
    /// Set by other code to choose which fwSounds clip PlayFWSound plays, so it must stay a valid
    /// index into fwSounds.
    /// </summary>
    [HideInInspector]
    public int fwSoundIndex;
    public AudioClip[] peneSounds;
    public AudioClip[] spreadSounds;
    public AudioClip[] collectionSounds;
    public AudioClip shootsound;
    public AudioClip berserksound;
    public AudioClip plopsound;
    public AudioSource FTJingle;
    public AudioClip _ftJingleClip;


    public AudioClip _alienEngine1C;
    public AudioClip _alienEngine2C;
    public AudioSource _shieldHumSource;
    public AudioMixer _sfxAm;
    /// <summary>
    /// While true, Update lowers the shield hum every frame; ReduceShieldVol clears the flag once
    /// the volume reaches zero.
    /// </summary>
    public bool _reduceVolume;

    public AudioSource _lvlUp;
    public AudioClip[] _lvlUpClips;
    

    /// <summary>
    /// The first SoundManager to run Awake becomes this instance and is kept across scene loads.
    /// </summary>
    public static SoundManager instance = null;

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

            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a SoundManager.
            Destroy(gameObject);
        }



        //Sets this to not be destroyed when reloading scene
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        if (_reduceVolume)
        {
            ReduceShieldVol();
        }
    }

    /*
     * playing sounds
     */
    public void PlayPlanetLaughs()
    {
        // The integer Random.Range excludes its upper bound, so this picks index 0 to 7 and
        // planetlaugheffects needs at least eight clips.
        planetlaughs.PlayOneShot(planetlaugheffects[Random.Range(0, 8)]);
    }
    public void PlayPlanetHits()
    {
        // Picks index 0 or 1, so only the first two planethiteffects clips are ever used.
        planethits.PlayOneShot(planethiteffects[Random.Range(0, 2)]);
    }
    public void PlayBerserksound()
    {
        Berserksounds.PlayOneShot(berserksound);
    }
    public void PlayVikingDeathSound()
    {
        // Pitch is chosen by the current character mode; a mode not listed here keeps whatever
        // pitch was set last.
        if (PersistentSingleton<GameManager>.Instance.CurrentCharacterMode == CharacterMode.Berserk)
        {
            vikingdeathsounds.pitch = -3;
        }
        else
        if (PersistentSingleton<GameManager>.Instance.CurrentCharacterMode == CharacterMode.Big)
        {
            vikingdeathsounds.pitch = -2;
        }
        else if (PersistentSingleton<GameManager>.Instance.CurrentCharacterMode == CharacterMode.Medium)
        {
            vikingdeathsounds.pitch = -1;
        }
        else if (PersistentSingleton<GameManager>.Instance.CurrentCharacterMode == CharacterMode.Normal)
        {
            vikingdeathsounds.pitch = 1;
        }
        vikingdeathsounds.PlayOneShot(vikingDeathSounds[Random.Range(0, vikingDeathSounds.Length)]);
    }

    public void PlayDeathsound()
    {
        // Picks index 0 to 2 of deathsoundeffects.
        Deathsounds.PlayOneShot(deathsoundeffects[Random.Range(0, 3)]);
    }
    public void PlayCollectionSound()
    {
        int choice = Random.Range(0, collectionSounds.Length);
        Collectsounds.PlayOneShot(collectionSounds[choice]);
    }
    public void PlayProjectileSound()
    {
        Projectilesounds.PlayOneShot(shootsound);
    }
    public void PlayPlopSound()
    {
        Plopsounds.PlayOneShot(plopsound);
    }
    public void PlayFWSound()
    {
        FWSource.PlayOneShot(fwSounds[fwSoundIndex]);
    }
    public void PlayFTJingle()
    {
        FTJingle.PlayOneShot(_ftJingleClip);
    }
    public void PlayPenetrator()
    {
        int choice = Random.Range(0, peneSounds.Length);
        Projectilesounds.PlayOneShot(peneSounds[choice]);
    }
    public void PlaySpread()
    {
        int choice = Random.Range(0, spreadSounds.Length);
        Projectilesounds.PlayOneShot(spreadSounds[choice]);
    }

    public void PlayShield()
    {


        float vol;
        // Reads the exposed mixer parameter SfxVol, the same one setVolume writes, and uses its
        // value directly as the hum source's volume.
        _sfxAm.GetFloat("SfxVol", out vol);
        _shieldHumSource.volume = vol;
        _shieldHumSource.Play();
    }
    public void ReduceShieldVol()
    {
        // Fades at 0.8 units per second, so a hum at volume 1.0 reaches zero after 1.25 seconds.
        _shieldHumSource.volume -= .8f * Time.deltaTime;
        if (_shieldHumSource.volume <= 0)
        {
            _reduceVolume = false;
        }
    }
    public void StopShield()
    {
        _shieldHumSource.Stop();
    }
    public void PlayLvlUp()
    {
        int choice = Random.Range(0, _lvlUpClips.Length);
        _lvlUp.PlayOneShot(_lvlUpClips[choice]);
    }
    public void setVolume(float _vol)
    {
        _sfxAm.SetFloat("SfxVol", _vol);
    }


}
