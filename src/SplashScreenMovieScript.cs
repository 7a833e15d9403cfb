using UnityEngine;
using System.Collections;

public class SplashScreenMovieScript : MonoBehaviour
{
    public static SplashScreenMovieScript instance = null;

    [SerializeField]
    private GameObject _splash;
    [SerializeField]
    private float _duration;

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
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a SplashScreenMovieScript.
            Destroy(gameObject);
        }
    }

    public void PlaySplashScreen()
    {
        _splash.SetActive(true);
        StartCoroutine(HideSplashScreen());
    }

    IEnumerator HideSplashScreen()
    {
        yield return new WaitForSeconds(_duration);
        _splash.SetActive(false);
    }
}
