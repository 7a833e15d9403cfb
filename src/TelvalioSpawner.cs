/*
 * Spawns waves of enemies and pickups along horizontal lanes and launches asteroids on a timer.
 * setSpawnLocations turns a fraction of the camera height into one spawn point per lane,
 * randomizeSpawnLocation shuffles them, and Update starts the SpawnObjects coroutine. That
 * coroutine places one object per lane with a delay between them and re-enables itself when the
 * wave ends. Which object goes into each lane depends on score, difficulty, phase and mod, and
 * consecutive pickups are joined by a trail of runes. The GameManager flags _beginningSetting and
 * _beginningSpawning shape the opening wave, and this code clears them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TelvalioSpawner : MonoBehaviour
{
    /// <summary>
    /// One world-space point per lane; SpawnObjects walks it in order, and it is reshuffled after
    /// each wave.
    /// </summary>
    public List<Vector2> spawnLocations;
    public GameObject[] enemies;
    public GameObject asteroid;
    public GameObject shroom;
    public GameObject rune;
    public Camera gameCam;

    /// <summary>
    /// Start overwrites this with 4, whatever the inspector says.
    /// </summary>
    public int numberOfLanes;
    [HideInInspector]
    public bool canSpawnAsteroid;
    public bool canSpawnEnemy;
    public Transform previousShroom;

    [HideInInspector]
    public float _asteroidXDist;
    [HideInInspector]
    public float asteroidTimer;
    /// <summary>
    /// asteroidTimer is drawn between these two bounds; with both at 10 the delay is always 10
    /// seconds.
    /// </summary>
    public float lowestMeteoriteTime = 10.0f;
    public float highestMeteoriteTime = 10.0f;
    /// <summary>
    /// Fraction of the camera height the lanes cover; at 0.8 the leftover 0.2 is split evenly above
    /// and below.
    /// </summary>
    [HideInInspector]
    public float _screenFillAmount;
    /// <summary>
    /// Seconds the fly and shoot hints stay visible; it only counts down in the Gameplay state.
    /// </summary>
    [HideInInspector]
    public float indicatorTimer;
    [HideInInspector]
    public float _addToSpawnLocation;
    /// <summary>
    /// Score thresholds; each time the score passes the one at _logoIndex, a single Logo pickup
    /// replaces a mushroom and the index advances.
    /// </summary>
    public float[] _logoSpawnLimits;

    public GameObject fly;

    public GameObject shoot;
    [SerializeField]
    private GameObject _indicator1;
    [SerializeField]
    private GameObject _indicator2;
    [HideInInspector]
    public bool _resetLocations;

    private float intervalInUse;
    [HideInInspector]
    public int _logoIndex;
    [HideInInspector]
    int mod = 4;
    public static TelvalioSpawner Instance = null;

    /// <summary>
    /// Lanes are built before the first shuffle, and canSpawnEnemy starts true so the first Update
    /// begins a wave.
    /// </summary>
    void Start()
    {

        _resetLocations = true;
        indicatorTimer = 3f;
        previousShroom = null;
        spawnLocations = new List<Vector2>();
        _asteroidXDist = 16f;
        numberOfLanes = 4;
        _screenFillAmount = .8f;
        setSpawnLocations();
        spawnLocations = randomizeSpawnLocation(spawnLocations);
        _addToSpawnLocation = 0f;
        _logoIndex = 0;
        asteroidTimer = Random.Range(lowestMeteoriteTime, highestMeteoriteTime);
        canSpawnEnemy = true;
        canSpawnAsteroid = true;
    }

    void Awake()
    {
        // The first spawner to run Awake becomes this instance and is kept across scene loads.
        if (Instance == null)
        {

            //if not, set instance to this
            Instance = this;
        }
        //If instance already exists and it's not this:
        else if (Instance != this)
        {

            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of this spawner.
            Destroy(gameObject);
        }



        //Sets this to not be destroyed when reloading scene
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        // canSpawnEnemy is cleared here and set back at the end of SpawnObjects, so only one wave
        // runs at a time. The per-lane delay is half the cooldown: Defaultspeed 6 and GameSpeed 2
        // give 1.5 seconds.
        if (canSpawnEnemy && PersistentSingleton<GameManager>.Instance.startplay)
        {
            StartCoroutine(SpawnObjects((PersistentSingleton<GameManager>.Instance.Defaultspeed / PersistentSingleton<GameManager>.Instance.GameSpeed) / 2f));
            canSpawnEnemy = false;
        }

        if (PersistentSingleton<GameManager>.Instance.startplay == true)
        {
            asteroidTimer -= Time.deltaTime;
        }
        // SpawnMeteorite clears canSpawnAsteroid and the timer is not reset here, so one asteroid
        // spawns until other code re-arms the flag.
        if (asteroidTimer <= 0 && canSpawnAsteroid && PersistentSingleton<GameManager>.Instance.CurrentPhase != GamePhase.Cloud)
        {

            SpawnMeteorite();
        }


        if (PersistentSingleton<GameManager>.Instance.CurrentState == GameState.Gameplay)
        {
            // With indicatorTimer starting at 3, the hints show for about the first three seconds
            // of gameplay.
            if (indicatorTimer >= 0)
            {
                fly.SetActive(true);
                shoot.SetActive(true);
                _indicator1.SetActive(true);
                _indicator2.SetActive(true);
                indicatorTimer -= Time.deltaTime;
            }
            else
            {
                fly.SetActive(false);
                shoot.SetActive(false);
                _indicator1.SetActive(false);
                _indicator2.SetActive(false);
            }
        }
    }

    public void setSpawnLocations()
    {
        spawnLocations.Clear();
        // Example: pixelHeight 1000 and fill 0.8 give height 800, lane height 200 and screen
        // heights 100, 300, 500 and 700 for four lanes.
        float height = gameCam.pixelHeight * _screenFillAmount;
        float laneHeight = height / numberOfLanes;
        float start = laneHeight * 0.5f;
        //getting the offstuf
        float offsetScreen = (1 - _screenFillAmount) / 2f;

        for (int i = 0; i < numberOfLanes; i++)
        {
            // Only the world y of this point is kept; the stored x is replaced by a fixed value
            // below.
            Vector3 spawn = gameCam.ScreenToWorldPoint(new Vector3(100f, start + laneHeight * i, 10.0f));
            // Every lane is raised by offsetScreen*10 world units, which is 1 unit at fill 0.8.
            if (i == 0)
            {
                spawn.y = spawn.y + offsetScreen * 10;
            }
            else
            {
                spawn.y = spawn.y + offsetScreen * 10;
            }
            // Only the first lane added while _beginningSetting is set gets x 14, because the flag
            // is cleared right away; the rest get x 25.
            if (GameManager.Instance._beginningSetting)
            {
                spawnLocations.Add(new Vector2(14.0f, spawn.y));
                GameManager.Instance._beginningSetting = false;
            }
            else
            {
                spawnLocations.Add(new Vector2(25.0f, spawn.y));
            }

        }
    }

    /// <summary>
    /// Fisher-Yates shuffle done in place on the passed list, which is also the list returned.
    /// </summary>
    public List<Vector2> randomizeSpawnLocation(List<Vector2> _arr)
    {
        List<Vector2> _spawnLocations = _arr;
        int counter = 0;
        // During the opening spawn the loop never touches index 0, so the first lane keeps its
        // place while the others are shuffled.
        if (GameManager.Instance._beginningSpawning)
        {
            counter = 1;
        }
        for (int arrayPos = _spawnLocations.Count - 1; arrayPos > counter; arrayPos--)
        {
            int randomPosition = Random.Range(counter, arrayPos + 1);
            Vector2 valAtArrayPos = _spawnLocations[randomPosition];
            _spawnLocations[randomPosition] = _spawnLocations[arrayPos];
            _spawnLocations[arrayPos] = valAtArrayPos;
        }
        return _spawnLocations;
    }

    /// <summary>
    /// Places one object per lane in list order, waiting intervalInUse before each one, then
    /// shuffles the lanes and allows the next wave.
    /// </summary>
    IEnumerator SpawnObjects(float _interval)
    {
        if (GameManager.Instance._beginningSpawning)
        {
            intervalInUse = 0f;
        }
        else
        {
            intervalInUse = _interval;
        }
        for (int i = 0; i < spawnLocations.Count; i++)
        {
            yield return new WaitForSeconds(intervalInUse);

            int rnd = Random.Range(0, enemies.Length);
            // Above 120000 points every lane gets an enemy, or a plain mushroom in the Cloud
            // phase, with no logos or rune trails.
            if (GameManager.Instance.PlayerHighScore > 120000)
            {
                if (GameManager.Instance.CurrentPhase == GamePhase.Cloud)
                {
                    PoolManager.SpawnPools["PickUps"].Spawn(shroom.gameObject.name, spawnLocations[i]);
                }
                else
                {
                    PoolManager.SpawnPools["Enemies"].Spawn(enemies[rnd].gameObject.name, spawnLocations[i], Quaternion.identity);
                }
            }
            //if prilly it should be an enemy
            else if (GameManager.Instance.CurrentDifficulty == GameDifficulties.Prilly)
            {
                // With mod 4 on the Prilly difficulty, only slot i = 3 of each four gets an enemy
                // and the others get pickups.
                if ((i + 1) % mod == 0)
                {
                    PoolManager.SpawnPools["Enemies"].Spawn(enemies[rnd].gameObject.name, spawnLocations[i], Quaternion.identity);
                }

                else if (_logoIndex < _logoSpawnLimits.Length && GameManager.Instance.PlayerHighScore > _logoSpawnLimits[_logoIndex])
                {
                    // A Logo counts as a mushroom, gets a rune trail from the previous pickup,
                    // resets _firetailTime and moves to the next threshold.
                    Transform powerUp = PoolManager.SpawnPools["PickUps"].Spawn("Logo", spawnLocations[i]);
                    GameMgrPasser.instance._mushroomsInRun += 1;
                    if (previousShroom != null)
                    {
                        SpawnRunes(previousShroom.transform.position, powerUp);
                    }
                    previousShroom = powerUp;
                    GameManager.Instance._firetailTime = 0;
                    _logoIndex += 1;
                }
                else
                {
                    Transform powerUp = PoolManager.SpawnPools["PickUps"].Spawn(shroom.gameObject.name, spawnLocations[i]);
                    GameMgrPasser.instance._mushroomsInRun += 1;
                    if (previousShroom != null)
                    {
                        SpawnRunes(previousShroom.transform.position, powerUp);
                    }
                    previousShroom = powerUp;
                }
            }
            else
            {
                // On the other difficulties the slots where i % mod is not 0 get enemies, so with
                // mod 4 only slot 0 can hold a pickup.
                if (i % mod != 0)
                {
                    PoolManager.SpawnPools["Enemies"].Spawn(enemies[rnd].gameObject.name, spawnLocations[i], Quaternion.identity);
                }
                else if (GameManager.Instance.CurrentDifficulty == GameDifficulties.Viking && GameManager.Instance.CurrentPhase == GamePhase.Standard)
                {
                    PoolManager.SpawnPools["Enemies"].Spawn(enemies[rnd].gameObject.name, spawnLocations[i], Quaternion.identity);
                }
                else if (GameManager.Instance.CurrentDifficulty == GameDifficulties.Viking && GameManager.Instance.CurrentPhase == GamePhase.Cloud)
                {
                    Transform powerUp = PoolManager.SpawnPools["PickUps"].Spawn(shroom.gameObject.name, spawnLocations[i]);
                    GameMgrPasser.instance._mushroomsInRun += 1;
                    if (previousShroom != null)
                    {
                        SpawnRunes(previousShroom.transform.position, powerUp);
                    }
                    previousShroom = powerUp;
                }
                else if (_logoIndex < _logoSpawnLimits.Length && GameManager.Instance.PlayerHighScore > _logoSpawnLimits[_logoIndex])
                {
                    Transform powerUp = PoolManager.SpawnPools["PickUps"].Spawn("Logo", spawnLocations[i]);
                    GameMgrPasser.instance._mushroomsInRun += 1;
                    if (previousShroom != null)
                    {
                        SpawnRunes(previousShroom.transform.position, powerUp);
                    }
                    previousShroom = powerUp;
                    GameManager.Instance._firetailTime = 0;
                    _logoIndex += 1;
                }
                else
                {
                    Transform powerUp = PoolManager.SpawnPools["PickUps"].Spawn(shroom.gameObject.name, spawnLocations[i]);
                    GameMgrPasser.instance._mushroomsInRun += 1;
                    if (previousShroom != null)
                    {
                        SpawnRunes(previousShroom.transform.position, powerUp);
                    }
                    previousShroom = powerUp;
                }
            }
            // intervalInUse is chosen before the flag is cleared, so in the opening wave the first
            // two objects spawn with no delay and later ones wait _interval.
            if (GameManager.Instance._beginningSpawning)
            {
                intervalInUse = 0f;
            }
            else
            {
                intervalInUse = _interval;
            }

            if (i >= 0)
            {
                GameManager.Instance._beginningSpawning = false;
            }
            // Rebuilt lanes get x 25 unless _beginningSetting has been set again, because the
            // first call to setSpawnLocations cleared it.
            if (i >= spawnLocations.Count - 1 && _resetLocations)
            {
                setSpawnLocations();
                _resetLocations = false;
            }
        }
        spawnLocations = randomizeSpawnLocation(spawnLocations);
        canSpawnEnemy = true;
    }
    /// <summary>
    /// Lays a line of runes from the previous pickup towards the new one, about one per world unit
    /// of horizontal distance, moving right and up or down. Example: from (14, 1) to (18, 3), dx 4
    /// gives runeAmnt 4 with steps of 1 and 0.5, so runes appear at (15, 1.5), (16, 2) and (17,
    /// 2.5). When the distance rounds below 2, no runes are placed.
    /// </summary>
    private void SpawnRunes(Vector2 temp, Transform _newShroom)
    {

        Vector2 tempVec = new Vector2(temp.x, 0f);
        float distBetShrms = Vector2.Distance(tempVec, new Vector2(_newShroom.transform.position.x, 0f));
        Vector2 tempVec2 = new Vector2(0f, temp.y);
        float distBetShrmsy = Vector2.Distance(tempVec2, new Vector2(0f, _newShroom.transform.position.y));
        int runeAmnt = Mathf.RoundToInt(distBetShrms);
        float increment = distBetShrmsy / runeAmnt;
        float xIncrement = distBetShrms / runeAmnt;
        if (temp.y < _newShroom.transform.position.y)
        {
            for (int i = 0; i < runeAmnt - 1; i++)
            {
                PoolManager.SpawnPools["PickUps"].Spawn(rune.gameObject.name, new Vector2(temp.x += xIncrement, temp.y += increment));
            }
        }
        else
        {
            for (int i = 0; i < runeAmnt - 1; i++)
            {
                PoolManager.SpawnPools["PickUps"].Spawn(rune.gameObject.name, new Vector2(temp.x += xIncrement, temp.y -= increment));
            }
        }

    }
    /// <summary>
    /// The asteroid comes from the pool entry named Asteroid at height 0. Only during gameplay does
    /// it add the laugh, a 0.7 camera shake, the asteroid phase count and the planet sound.
    /// </summary>
    public void SpawnMeteorite()
    {
        PoolManager.SpawnPools["Enemies"].Spawn("Asteroid", new Vector2(_asteroidXDist, 0f));
        canSpawnAsteroid = false;
        if (PersistentSingleton<GameManager>.Instance.CurrentState == GameState.Gameplay)
        {
            SoundManager.instance.PlayPlanetLaughs();
            CameraShake.instance.StartAsteroidShake(.7f);
            PersistentSingleton<GameManager>.Instance._asteroidPhaseNmb += 1;
            AsteroidSccript.Instance._planetSound.Play();
        }
    }
    public void setMod(int _mod)
    {
        mod = _mod;
    }
    /// <summary>
    /// Grows the lane coverage by 0.05 until it reaches 1 or more; the new value only applies the
    /// next time setSpawnLocations runs.
    /// </summary>
    public void increaseScreenfill()
    {
        if (_screenFillAmount < 1)
        {
            _screenFillAmount += 0.05f;
        }
    }
}
