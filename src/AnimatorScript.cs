using UnityEngine;

public class AnimatorScript : MonoBehaviour
{
    public static AnimatorScript Instance = null;

    public Animator anim;   // the viking's
    public ParticleSystem _puff;

    void Awake()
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
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of an AnimatorScript.
            Destroy(gameObject);
        }
    }

    public void PlayPuff()
    {
        _puff.Play();
    }
}
