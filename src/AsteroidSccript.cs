using UnityEngine;

public class AsteroidSccript : MonoBehaviour
{
    public static AsteroidSccript Instance = null;

    public float speed;
    public float laughtimer;
    public float killLimit;
    public float _asteroidDistFromPlayer;
    public AudioSource _planetSound;

    private bool _laughed;
    private float _laughDelay;  // the laugh timer each planet starts with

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
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one alien planet.
            Destroy(gameObject);
        }
        _laughDelay = laughtimer;
    }

    void OnEnable()
    {
        _laughed = false;
        laughtimer = _laughDelay;
    }

    void Update()
    {
        transform.position += Vector3.left * speed * GameManager.Instance.GameSpeed * Time.deltaTime;

        laughtimer -= Time.deltaTime;
        if (laughtimer <= 0 && !_laughed)
        {
            SoundManager.instance.PlayPlanetLaughs();
            _laughed = true;
        }

        if (transform.position.x < -killLimit)
        {
            Despawn();
        }
    }

    // back to the pool, and the spawner may bring the next planet
    public void Despawn()
    {
        _planetSound.Stop();
        PoolManager.SpawnPools["Enemies"].Despawn(transform, PoolManager.SpawnPools["Enemies"].transform);
        TelvalioSpawner.Instance.canSpawnAsteroid = true;
        TelvalioSpawner.Instance.asteroidTimer = Random.Range(TelvalioSpawner.Instance.lowestMeteoriteTime, TelvalioSpawner.Instance.highestMeteoriteTime);
    }

    void OnTriggerEnter2D(Collider2D _other)
    {
        if (_other.gameObject.tag == "Player")
        {
            // the shield takes the hit instead of the viking
            if (PlayerControls.Instance._doubleHealth)
            {
                PlayerControls.Instance._fadeAway = true;
            }
            else
            {
                PlayerControls.Instance._isDying = true;
            }
        }
        else if (_other.gameObject.GetComponent<Projectile>() != null)
        {
            SoundManager.instance.PlayPlanetHits();
        }
    }
}
