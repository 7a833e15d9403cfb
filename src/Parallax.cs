/*
 * Scrolls a layered background endlessly and runs the score-triggered cloud transition between
 * background phases. Start builds a row of three side-by-side sprite copies under each layer's
 * parent object. Update moves each parent left every frame and moves the copy that leaves the
 * screen to the right end of its row. When the player's high score reaches GameManager's current
 * threshold, Update starts the ChangeBackgrounds coroutine. It sweeps a pooled cloud across the
 * screen, swaps every layer's sprites to the next phase, then widens the playfield and adjusts
 * spawner and score settings, with GameManager's _onCloud flag keeping one transition running at a
 * time.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Parallax : MonoBehaviour {
    public static Parallax Instance = null;

    /// <summary>
    /// Indexed as [layer, copy] with three copies per layer; copy 0 is the one Update tests against
    /// the left edge of the parallax camera.
    /// </summary>
    public SpriteRenderer[,] _renderer;
    private Transform[] _layerParents;

    public Camera _parallaxCamera;
    public Camera _gameCam;
    public Camera _highCam;
    public Camera _lowCam;

    public int _layerCount;
    public float[] _layerSpeeds;
    /// <summary>
    /// Divides GameManager.GameSpeed in Update's scroll speed, so it must not be zero.
    /// </summary>
    public float parallaxdivider;
    public Vector2 _spawnPos;
    public bool _aliensOn;
    bool _cloudOn;
    [HideInInspector] public int cloudPhasesCompleted;
    /// <summary>
    /// Score thresholds indexed by GameManager.numberOfCloudPhase; each transition reads the next
    /// entry as the new CurrentMaxScore.
    /// </summary>
    public int[] scoresForCloud = new int[100];

    //add if you increase amount of lanes
    public float _addAsteroidSpawnDist = 5;
    /// <summary>
    /// Caps for multiplierAdd: the bonus after each transition is added only while multiplierAdd is
    /// still below these values.
    /// </summary>
    public double ezMultiplierMaxAdd = 12;
    public double medMultiplierMaxAdd = 1;

    //Asetetaan taustan loopin resoluutio. 
    void Start() {
        _aliensOn = false;
        _renderer = new SpriteRenderer[_layerCount, 3];
        _layerParents = new Transform[_layerCount];
        // Viewport x 1.2 lies a fifth of the screen width beyond the right edge, where each
        // transition cloud appears.
        _spawnPos = Camera.main.ViewportToWorldPoint(new Vector3(1.2f, 0.5f));
        _cloudOn = false;
        _parallaxCamera = GameObject.Find("ParallaxCamera").GetComponent<Camera>();

        for (int i = 0; i < _renderer.GetLength(0); i++) {
            for (int j = 0; j < _renderer.GetLength(1); j++) {
                // Copy 0 is the sprite already placed in the scene; copies 1 and 2 are clones of
                // the copy before them.
                if (j < 1) {
                    _renderer[i, j] = GameObject.Find("Parallax/Layer" + (i + 1) + "/Parallax Layer 1").GetComponent<SpriteRenderer>();
                } else {
                    _renderer[i, j] = Instantiate(_renderer[i, j - 1]);
                    // Adds both half-widths so the clone's left edge meets the previous copy's
                    // right edge; with 20-unit-wide sprites starting at x = 0 the copies land at
                    // 20 and 40.
                    _renderer[i, j].transform.position = _renderer[i, j - 1].transform.position + new Vector3(_renderer[i, j - 1].bounds.extents.x + _renderer[i, j].bounds.extents.x, 0);
                    _renderer[i, j].transform.parent = GameObject.Find("Parallax/Layer" + (i + 1)).transform;
                    _renderer[i, j].gameObject.name = _renderer[i, j - 1].gameObject.name;
                    _layerParents[i] = GameObject.Find("Parallax/Layer" + (i + 1)).transform;
                }
            }
        }
    }

    /// <summary>
    /// Awake runs before Start, so Instance is set before any other Start reads it; a later copy
    /// destroys its own GameObject.
    /// </summary>
    private void Awake() {
        if (Instance == null) {
            Instance = this;
        } else if (Instance != this) {
            Destroy(gameObject);
        }
    }

    /*Metodissa on manipuloitu sprite rendereitten paikkoja sekä resoluutiota
     Pelin tausta pidetään kiertävänä käänteisen peilikuvan avulla. Eli sprite renderit
     vaihtavat paikkaa keskenään raja-arvon kohdalla ja toisen kuvan jatkaessa tyhjiä paikkoja. 
     Lopputulos on kiertävä tausta.*/
    void Update() {
        for (int i = 0; i < _layerCount; i++) {
            // Moves the whole layer parent rather than each copy; speed is the layer factor times
            // GameSpeed / parallaxdivider, scaled by frame time.
            _layerParents[i].transform.Translate(Vector3.left * _layerSpeeds[i] * (GameManager.Instance.GameSpeed/ parallaxdivider) * Time.deltaTime);

            // Viewport x of copy 0's right edge; only x matters for the test below.
            Vector3 _pos = _parallaxCamera.WorldToViewportPoint(new Vector2(_renderer[i, 0].transform.position.x + _renderer[i, 0].bounds.extents.x, 0));

            // Once the right edge is below zero, copy 0 is completely off the left side before it
            // is moved.
            if (_pos.x < -0.05f) /*-0.05f raja-arvo testattu esite resoluutionmuutosten yhteydessä*/ {
                // Places copy 0 directly after copy 2 using the same half-width sum as Start, so
                // the row stays seamless.
                _renderer[i, 0].transform.position = _renderer[i, 2].transform.position + new Vector3(_renderer[i, 2].bounds.extents.x + _renderer[i, 0].bounds.extents.x, 0);
                // Repeated neighbour swaps, a bubble sort, reorder the row by absolute x so the
                // moved copy leaves index 0 and another copy becomes the one tested.
                for (int x = 0; x < _renderer.GetLength(0); x++) {
                    for (int j = 0; j < _renderer.GetLength(1) - 1; j++) {
                        if (Mathf.Abs(_renderer[i, j].transform.position.x) > Mathf.Abs(_renderer[i, j + 1].transform.position.x)) {
                            SpriteRenderer temp = _renderer[i, j + 1];
                            _renderer[i, j + 1] = _renderer[i, j];
                            _renderer[i, j] = temp;
                        }
                    }
                }
            }
            // StartCoroutine runs the coroutine at once up to its first yield, which sets
            // _onCloud, so later layers in this loop and later frames do not start a second
            // transition.
            if (GameManager.Instance.PlayerHighScore >= GameManager.Instance.CurrentMaxScore && !GameManager.Instance._onCloud) {
                StartCoroutine(ChangeBackgrounds());
            }
        }
        // On game over, every frame resets all layers to their phase-1 sprites; the name table has
        // five entries, so this needs _layerCount of at most five.
        if (GameManager.Instance.CurrentState == GameState.GameOver) {
            for (int i = 0; i < _renderer.GetLength(0); i++) {
                for (int j = 0; j < _renderer.GetLength(1); j++) {
                    string[] names = new string[] { "tausta1", "fog1", "2fog1", "alienipilvi1", "alienitaustapilvi1" };
                    _renderer[i, j].sprite = SpriteManager.Instance.BackgroundSprites[names[i]];
                }
            }
        }
    }
    //Korvataan fog ja mountain spritet uudemmilla kun tietyt ehdot täyttyvät.
    IEnumerator ChangeBackgrounds() {
        GameManager.Instance._onCloud = true;
        // The threshold is read at the current phase count, which is then incremented for the
        // following transition.
        GameManager.Instance.CurrentMaxScore = scoresForCloud[GameManager.Instance.numberOfCloudPhase];
        GameManager.Instance.numberOfCloudPhase++;

        // PhaseId cycles from 1 to 8: 7 becomes 8, and 8 wraps back to 1.
        if(GameManager.Instance.PhaseId < 8) {
            GameManager.Instance.PhaseId++;
        } else {
            GameManager.Instance.PhaseId = 1;
        }
        
        cloudPhasesCompleted++;
        GameManager.Instance.CurrentPhase = GamePhase.Cloud;

        // Spawner mode while the cloud is on screen depends on difficulty, with 1 for any
        // difficulty other than Easy and Viking.
        if (GameManager.Instance.CurrentDifficulty == GameDifficulties.Easy) {
            TelvalioSpawner.Instance.setMod(21);
        } else if (GameManager.Instance.CurrentDifficulty == GameDifficulties.Viking) {
            TelvalioSpawner.Instance.setMod(4);
        } else {
            TelvalioSpawner.Instance.setMod(1);
        }

        // The cloud comes from the "Misc" pool and is despawned back to it after the sweep.
        Transform _transitionCloud = PoolManager.SpawnPools["Misc"].Spawn("TransitionCloud");
        _transitionCloud.transform.position = _spawnPos;

        Vector2 _pos = Camera.main.WorldToViewportPoint(new Vector3(_transitionCloud.transform.position.x
                                            + _transitionCloud.GetComponent<SpriteRenderer>().bounds.extents.x, 0));

        // Steps once per frame until the cloud's right edge passes the left of the main camera
        // view, or until the phase is set back to Normal elsewhere.
        while (_pos.x > 0) {
            // Speed uses the last layer's factor plus 0.1, times GameSpeed, without
            // parallaxdivider.
            _transitionCloud.transform.Translate(Vector3.left * (_layerSpeeds[_layerSpeeds.Length-1] +0.1f)
                                                * GameManager.Instance.GameSpeed * Time.deltaTime);
            if (GameManager.Instance.CurrentPhase == GamePhase.Normal) {
                break;
            }
            _pos = Camera.main.WorldToViewportPoint(new Vector3(_transitionCloud.transform.position.x
                                            + _transitionCloud.GetComponent<SpriteRenderer>().bounds.extents.x, 0));

            Vector3 _transitionCloudCurrentPos = Camera.main.WorldToViewportPoint(_transitionCloud.transform.position);
            
            // Once the cloud's pivot reaches mid-screen the sprites are swapped behind it, and
            // this repeats on every later frame of the sweep.
            if (_transitionCloudCurrentPos.x <= 0.5f) {
                for (int i = 0; i < _renderer.GetLength(0); i++) {
                    for (int j = 0; j < _renderer.GetLength(1); j++) {                        
                        string[] _backgroundNames = new string[] { "tausta", "fog", "2fog", "alienipilvi", "alienitaustapilvi" };
                        if(_aliensOn && i == 3) {
                            _renderer[i, j].sprite = SpriteManager.Instance.BackgroundSprites["alienipilvi" + GameManager.Instance.PhaseId];
                        }else if (_aliensOn && i == 4) {
                            _renderer[i,j].sprite = SpriteManager.Instance.BackgroundSprites["alienitaustapilvi" + GameManager.Instance.PhaseId];

                        } else {
                            // Keys join the base name and PhaseId, for example "fog3" for layer 1
                            // in phase 3.
                            _renderer[i, j].sprite = SpriteManager.Instance.BackgroundSprites[_backgroundNames[i] + GameManager.Instance.PhaseId];
                        }
                        // Reaching phase 8 turns on the alien sprite branches for layers 3 and 4;
                        // _aliensOn is reset only in Start.
                        if (GameManager.Instance.PhaseId >= 8) {
                            _aliensOn = true;
                        }
                    }
                }
            }
            yield return null;
        }

        // For example, from 0 Easy goes to 4, 8, 12 and then stops, because 12 is not below
        // ezMultiplierMaxAdd; from 0 Medium adds 1.5 once.
        if (GameManager.Instance.CurrentDifficulty == GameDifficulties.Easy && GameManager.Instance.multiplierAdd < ezMultiplierMaxAdd) {
            GameManager.Instance.multiplierAdd += 4;
        }

        if (GameManager.Instance.CurrentDifficulty == GameDifficulties.Medium && GameManager.Instance.multiplierAdd < medMultiplierMaxAdd) {
            GameManager.Instance.multiplierAdd += 1.5;
        }

        PoolManager.SpawnPools["Misc"].Despawn(_transitionCloud, PoolManager.SpawnPools["Misc"].transform);
        GameManager.Instance.CurrentPhase = GamePhase.Normal;
        // Widening happens only while there are fewer than 12 lanes; each time two lanes are added
        // and the spawn and asteroid distances grow with them.
        if (TelvalioSpawner.Instance.numberOfLanes <12) {
            testscript.Instance.StartCoroutine(testscript.Instance.zoomOut(_parallaxCamera.orthographicSize, 0.1f, _parallaxCamera));
            testscript.Instance.StartCoroutine(testscript.Instance.zoomOut(_gameCam.orthographicSize, 1f, _gameCam));
            testscript.Instance.StartCoroutine(testscript.Instance.zoomOut(_lowCam.orthographicSize, 1f, _lowCam));
            testscript.Instance.StartCoroutine(testscript.Instance.zoomOut(_highCam.orthographicSize, 1f, _highCam));

            testscript.Instance.StartCoroutine(testscript.Instance.moveCamera(_lowCam.transform.position.y, -2, _lowCam));
            testscript.Instance.StartCoroutine(testscript.Instance.moveCamera(_highCam.transform.position.y, 2, _highCam));

            TelvalioSpawner.Instance.increaseScreenfill();
            TelvalioSpawner.Instance.numberOfLanes += 2;
            TelvalioSpawner.Instance.setSpawnLocations();
            TelvalioSpawner.Instance.spawnLocations = TelvalioSpawner.Instance.randomizeSpawnLocation(TelvalioSpawner.Instance.spawnLocations);
            TelvalioSpawner.Instance._asteroidXDist += _addAsteroidSpawnDist;
            AsteroidSccript.Instance.killLimit += _addAsteroidSpawnDist;
            // The next cloud spawns 3 units further right, so it starts outside the widened view.
            _spawnPos.x += 3;
            TelvalioSpawner.Instance._addToSpawnLocation += 5;
        }
        
        if(GameManager.Instance.CurrentDifficulty == GameDifficulties.Medium) {
            TelvalioSpawner.Instance.setMod(2);
        } else if(GameManager.Instance.CurrentDifficulty == GameDifficulties.Easy) {
            TelvalioSpawner.Instance.setMod(4);
        } else {
            TelvalioSpawner.Instance.setMod(4);
        }
        // Waits one frame before adjusting the player.
        yield return null;

        // Sets the player's target one unit back unless the player is already at or left of x =
        // -10.
        if (PlayerControls.Instance.transform.position.x > -10) {
            AsteroidSccript.Instance._asteroidDistFromPlayer++;
            PlayerControls.Instance.newPlayerPos = new Vector2(PlayerControls.Instance.transform.position.x - 1, PlayerControls.Instance.transform.position.y);
            PlayerControls.Instance.moveBackwards = true;
        }


        // Clearing _onCloud lets Update start the next transition once the high score reaches the
        // new threshold.
        GameManager.Instance._onCloud = false;
        GameManager.Instance.spreadingProjectiles = false;
        GameManager.Instance.projectilePenetration = false;

        if (PlayerControls.Instance._doubleHealth) {
            PlayerControls.Instance._fadeAway = true;
            SoundManager.instance._reduceVolume = true;
        }
        Menus.Instance.SetNormalHammerSprite();
    }
    /// <summary>
    /// Sets all copies of the first three layers to keys such as "tausta2" for index 2; Start must
    /// have filled _renderer, and _layerCount must be at least three.
    /// </summary>
    public void ChangeStartingBackGround(int _index) {
        for (int i = 0; i < 3; i++) {
            for (int j = 0; j < 3; j++) {
                string[] strings = new string[] { "tausta", "fog", "2fog" };
                _renderer[i, j].sprite = SpriteManager.Instance.BackgroundSprites[strings[i] + _index];
            }
        }
    }
}
