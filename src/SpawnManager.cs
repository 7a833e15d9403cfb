/*
 * Spawns pickups, enemies and meteorites from object pools at a fixed set of positions. Update
 * recomputes both cooldowns as Defaultspeed divided by GameSpeed, then TimerController counts down
 * the spawn timers stored on GameManager and spawns when one drops below zero. Pickups always
 * spawn on their timer, while the enemy timer spawns enemies in the Standard phase and meteorites
 * in the Meteriote phase. Each spawn avoids the position used last time by its kind.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour {

    public float meteoritespawntimer;
    public float addspeedcd;
    public float pickupcd;
    public float enemyspawncd;
    public float meteoritecd;
    public GameObject[] enemies;
    public GameObject pickup;
    public GameObject asteroid;
    /// <summary>
    /// Candidate spawn points; the spawn methods index into this array with randomizerlocation.
    /// </summary>
    public Vector2[] spawnpositions = new Vector2[]{ new Vector2(15,4),new Vector2(15,3),new Vector2(15,2),new Vector2(25,1),new Vector2(15,0),
        new Vector2(15,-1),new Vector2(15,-2),new Vector2(15,-3),new Vector2(15,-4)};
    /// <summary>
    /// Shared by all three spawn methods, so each redraw starts from whatever position the last
    /// spawn of any kind used.
    /// </summary>
    public int randomizerlocation;
    public int randomizergraphics;
    public int lastrandomenemyloc;
    /// <summary>
    /// Not written by this code; meteorites track their last position in lastrandomenemyloc.
    /// </summary>
    public int lastrandommeteoriteloc;
    public int lastrandompickuploc;
    /// <summary>
    /// The first SpawnManager to run Awake becomes this instance and is kept across scene loads.
    /// </summary>
    public static SpawnManager Instance = null;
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

            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a SpawnManager.
            Destroy(gameObject);
        }



        //Sets this to not be destroyed when reloading scene
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start () {
        // Example: Defaultspeed 6 and GameSpeed 2 give a 3-second cooldown for both pickups and
        // enemies.
        pickupcd = PersistentSingleton<GameManager>.Instance.Defaultspeed / PersistentSingleton<GameManager>.Instance.GameSpeed;
        enemyspawncd = PersistentSingleton<GameManager>.Instance.Defaultspeed / PersistentSingleton<GameManager>.Instance.GameSpeed;
    }
	
	// Update is called once per frame
	void Update () {
        // Recomputed every frame, so a change in GameSpeed takes effect the next time a timer is
        // reset.
        pickupcd = PersistentSingleton<GameManager>.Instance.Defaultspeed / PersistentSingleton<GameManager>.Instance.GameSpeed;
        enemyspawncd = PersistentSingleton<GameManager>.Instance.Defaultspeed / PersistentSingleton<GameManager>.Instance.GameSpeed;
        TimerController();
        
    }
    void SpawnPickups()
    {
        // Redraws until the index differs from the last pickup position, so two pickups in a row
        // never share a spot.
        while(randomizerlocation == lastrandompickuploc)
        {
            randomizerlocation = Random.Range(0, spawnpositions.Length);
        }
        PoolManager.SpawnPools["PickUps"].Spawn(pickup.gameObject.name,spawnpositions[randomizerlocation]);
        lastrandompickuploc = randomizerlocation;
    }
    void SpawnEnemies()
    {
        while (randomizerlocation == lastrandomenemyloc)
        {
            randomizerlocation = Random.Range(0, spawnpositions.Length);
        }

        
        // Picks enemies[0] or enemies[1]; any further entries in the array are never used.
        randomizergraphics = Random.Range(0, 2);
        Transform enemy = PoolManager.SpawnPools["Enemies"].Spawn(enemies[randomizergraphics].gameObject.name, spawnpositions[randomizerlocation]);
        lastrandomenemyloc = randomizerlocation;

        //randomize size
        float size = Random.Range(0.7f, 1.5f);
        enemy.transform.localScale = new Vector3(size, size, 1f);
        
    }
    void SpawnMeteorites()
    {
        // Meteorites share lastrandomenemyloc with enemies, so a meteorite avoids the position of
        // the last enemy or meteorite.
        while (randomizerlocation == lastrandomenemyloc)
        {
            randomizerlocation = Random.Range(0, spawnpositions.Length);
        }
        randomizergraphics = Random.Range(0, 2);
        Transform enemy = PoolManager.SpawnPools["Enemies"].Spawn(asteroid.gameObject.name, spawnpositions[randomizerlocation]);
        lastrandomenemyloc = randomizerlocation;
        //randomize size
        float size = Random.Range(0.7f, 1.5f);
        enemy.transform.localScale = new Vector3(size, size, 1f);
    }
    void TimerController()
    {
        // Timers only count down while startplay is set, but the checks below still run, so a
        // timer that is already negative fires anyway.
        if(PersistentSingleton<GameManager>.Instance.startplay == true)
        {
            PersistentSingleton<GameManager>.Instance.Pickupspawntimer -= Time.deltaTime;
        }
        if (PersistentSingleton<GameManager>.Instance.Pickupspawntimer < 0)
        {
            SpawnPickups();
            PersistentSingleton<GameManager>.Instance.Pickupspawntimer = pickupcd;
        }
        if (PersistentSingleton<GameManager>.Instance.startplay == true)
        {
            PersistentSingleton<GameManager>.Instance.Enemyspawntimer -= Time.deltaTime;
        }
        if (PersistentSingleton<GameManager>.Instance.Enemyspawntimer < 0)
        {
            // In any other phase the enemy timer is reset without spawning anything.
            if (PersistentSingleton<GameManager>.Instance.CurrentPhase == GamePhase.Standard)
            {
                SpawnEnemies();
            }
            if (PersistentSingleton<GameManager>.Instance.CurrentPhase == GamePhase.Meteriote)
            {
                SpawnMeteorites();
            }
            PersistentSingleton<GameManager>.Instance.Enemyspawntimer = enemyspawncd;
        }

    }
}
