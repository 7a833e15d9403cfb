using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public static CameraShake instance = null;

    public bool _shake;
    public float shakeamount;   // the camera moves by up to a tenth of this

    private float _shakeTimer;
    private Vector3 _originalPos;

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
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a CameraShake.
            Destroy(gameObject);
        }
        _originalPos = transform.position;
    }

    void Update()
    {
        if (_shake && _shakeTimer > 0)
        {
            float _amount = shakeamount / 10f;
            transform.position = _originalPos + new Vector3(Random.Range(-_amount, _amount), Random.Range(-_amount, _amount), 0);
            _shakeTimer -= Time.deltaTime;
        }
        else
        {
            // stopped or run out: back to its place
            _shake = false;
            transform.position = _originalPos;
        }
    }

    // berserk shake
    public void ShakeCamera(float time)
    {
        _shakeTimer = time;
        _shake = true;
    }

    // the planet arrives
    public void StartAsteroidShake(float time)
    {
        ShakeCamera(time);
    }
}
