using UnityEngine;
using System.Collections;

/// <summary>
/// Singleton player controller. It reads input, clamps vertical speed, and moves duplicate
/// colliders so the player can still be hit when crossing the top or bottom screen edge.
/// </summary>
public class PlayerControls : MonoBehaviour
{
	public static PlayerControls Instance = null;

	[SerializeField] public float _maxVelocity;		// to be able to set the maximum speed, so we can change it with berserk mode
	[SerializeField] public float _minVelocity;		// the same with minimum speed
	[SerializeField] float _jumpForce;				// set the force of the jumps the player does whenever we tap or press the button
	[SerializeField] float _gravity;
	[SerializeField] float _minPlayerScale;			// to set the min scale the player will have while using an shoot
	[SerializeField] float _maxPlayerScale;			// to set the max scale the player will start using
	[SerializeField] float _colliderOffset;			// to set the amount of collider offset where we are going to spawn the dupe of the player collider

	public Rigidbody2D _playerRigidBody;	// to get the Rigibody2d component of the viking
	bool _jumpButtonDown;					// to check when we are going to allow jumps in our update OnClick()

	public bool canBerserk;					// to check when we are going to allow the user to reate a new berserk 

	public CircleCollider2D _playerCollider;// to get the circle collider 2d component of the viking
	public GameObject _vomitGO;
	public BoxCollider2D vomitcollider;
	public SpriteRenderer vomitrenderer;

	public GameObject _duplicateColliderObject;			// to get the gameObject of the duplicate collider
	public CircleCollider2D _duplicateCollider;			// to get the circle collider 2d component of the duplicate collider
	public GameObject _vomitDuplicateObject;
	public BoxCollider2D _vomitDuplicate;
	public GameObject _ingame;

	public GameObject _shield;
	public Renderer _shieldRend;

	public float _colliderSizeY; 						// to do a check of where is he player in order to spawn the collider dupe

	public Vector3 _playerPos;							// to set the player position
	bool _goneThrough;									// to check if we are in the position the collider is about to pass the boundary of the screen
	Transform _bulletStartPos;

	[SerializeField] private Platform _currentPlatform; 	// create an enum of platforms for ease of use in the players platform

	[HideInInspector] public bool _isDying;		// to check when the player is dying 
	bool _noControl;							// to check if the player should have control of the character or not while dying
	Vector2 _newPos;							// setting up a new pos variable to check our circle collider's position
	Vector2 _newCollPos;						// setting up a new collider position to spawn the duplicate in that position
	Vector2 _newProjectilePos;

	[HideInInspector] public float _berserkTime;				// to set the seconds the berserk state will last
	[HideInInspector] public bool _startingBerserk;
	[HideInInspector] public bool _doubleHealth;
	[HideInInspector] public bool _doubleXp;

	Vector3 _newVomitCollPos;
	Vector3 _newVomitPos;

	[HideInInspector] public int berserkProjectileLimit;	// to set the limit the projectiles count should be in order to start berserking
	[HideInInspector] public bool _dyingAnimation;
	[HideInInspector] public bool _paused;

	public bool _smoothenBerserk;

	public AudioSource _windcape;

	/// <summary>
	/// The _inverted controls number represents an  intenger where if is 0, the sky will be on the right 
	/// and the shooting on the left. If the value is 1, sky will be on the left while the shooting on the rigth
	/// We get the ivnerted controls from the PlayerPrefs where they are stored permanently
	/// </summary>
	public int _invertedControls;
	public bool _canShoot;

	/// <summary>
	/// Start of the game, we get all the parameters for the beggining of the game
	/// </summary>
	void Start ()
	{
		_jumpButtonDown = false;
		_bulletStartPos = GameObject.Find("Player/BulletStartPos").transform;
		canBerserk = true;											// set can berserk as true in the start
		_duplicateCollider.enabled = false;							// set the duplicate collider component as false
		_vomitGO.SetActive (false);									// we set the vomit gameobject false until the player starts berserking
		_goneThrough = false;										// set the bool gone through as false
		_isDying = false;											// set the player dying function as false until we use it
		_noControl = false;											// set the no control bool as false
		_newPos = new Vector2();									// declare a new Vector2 for our new position
		_newCollPos = new Vector2();								// declare a new Vector2 for our new collider position
		_newProjectilePos = new Vector2();							// declare a new Vector2 for our new projectile position
		_newVomitCollPos = new Vector3 ();
		_newVomitPos = new Vector3 ();
		_originalXLoc = transform.position.x;
		_fadeAway = false;
		_invertedControls = PlayerPrefs.GetInt ("InvertedControls");
	}

	/// <summary>
	/// The first instance becomes Instance. Any later copy destroys its own game object, so only
	/// one player answers to PlayerControls.Instance.
	/// </summary>
	void Awake()
	{
		if (Instance == null) // if the instance var is empty we assign a this class
		{
			Instance = this;
		}
		else if (Instance != this) // if another instance already exists, this gameobject is destroyed
		{
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject); // keep the player alive between scene loads
	}

	/// <summary>
	/// OnEnable is called everytime the character comes to life.
	/// Check if people bought the double health item in the store, in case they did
	/// activate the shield
	/// </summary>
	void OnEnable()
	{
		if(_doubleHealth)
		{
			_shield.SetActive(true);
		}
		else
		{
			_shield.SetActive(false);
		}
		_windcape.Play ();
	}

	/// <summary>
	/// This function is called every fixed time step of the physics.
	/// This is good to implement because we don't depend of the frame time, so the game is able to run
	/// fast but in scale constant speed because of the fixed update
	/// </summary>
	void FixedUpdate ()
	{
		if(!_smoothenBerserk)
		{
			// The clamp is skipped while LerpSpeedReduce runs (_smoothenBerserk), so it does not
			// snap the velocity the lerp is easing. With berserk limits -5..5, a vertical speed of
			// 12 becomes 5.
			float _clampedY = Mathf.Clamp (_playerRigidBody.velocity.y, _minVelocity, _maxVelocity);
			_playerRigidBody.velocity = new Vector2 (_playerRigidBody.velocity.x, _clampedY);	// Clamp the velocity of the character either to the set constant velocity needed to 
		}																						// jump or/and the max velocity obtainabvle during gameplay
		else
		{
			_playerRigidBody.velocity = new Vector2 (_playerRigidBody.velocity.x, _playerRigidBody.velocity.y);	
		}

		// Update can set the flag any number of times per frame, but each physics step consumes it
		// once. A held key or finger sets it again every frame, so holding gives continuous
		// thrust.
		if (_jumpButtonDown  && !_noControl)
		{
			// Scaling by fixedDeltaTime makes the push per step proportional to the step length.
			_playerRigidBody.AddForce (Vector2.up * _jumpForce *Time.fixedDeltaTime);		// add force to the rigibody to make the character jump 

			_jumpButtonDown = false; // set the bool to false in order to avoid avalanche output of jumps
		}
	}

	[HideInInspector] public float _originalXLoc;

	[HideInInspector] public bool moveBackwards;
	public Transform viking;
	public Vector2 newPlayerPos;
	public bool _fadeAway;

	// Update is called once per frame
	void Update ()
	{
		// once it's declared as fading we start the fading coroutine of the shield 
		if(_fadeAway)
		{
			// The flag is cleared at once so the fade coroutine starts only one time.
			StartCoroutine(FadeShield(0f, 1f));
			_fadeAway = false;
		}
		if ((_currentPlatform == Platform.iOS) || UnityEngine.Application.isEditor) //if we are running the game in an ios device or in the editor we execute this, else
		{
			if(Input.GetKey(KeyCode.E))
			{
				_jumpButtonDown = true;	// set the jumpButton to be used in the fixedUpdate
			}
			if(Input.GetKeyDown(KeyCode.P) && GameManager.Instance.ProjectileCount > 0 && 
			   GameManager.Instance.CurrentCharacterMode != CharacterMode.Berserk	&& _canShoot) // if we press the P and we already have a shoot available, we
																			// shoot the projectile
			{
				Shoot ();
			}
		}

		if(_isDying) // if the player is dying we activate the function in the update
		{
			KillPlayer();
		}
		if(_dyingAnimation == true) // if the player is dying we use a turning animation to sell the player becomes more realistic
		{
			gameObject.transform.Rotate (Vector3.forward * Time.deltaTime * 500);
		}

		// Viewport coordinates run from 0 to 1 across the visible screen.
		Vector3 pos = Camera.main.WorldToViewportPoint(new Vector2(transform.position.x, transform.position.y));
		if(moveBackwards && GameManager.Instance.numberOfCloudPhase < 1)
		{
			transform.position = Vector2.MoveTowards(transform.position, newPlayerPos, 3 * Time.deltaTime);
			if(Vector2.Distance(transform.position, newPlayerPos) < 0.1f)
			{
				moveBackwards = false;
			}
		}
		// Because && binds tighter than ||, this fires whenever the player is left of the screen,
		// and below the screen only while control is off (after KillPlayer).
		if(pos.x < 0 || pos.y < 0 && _noControl)//if the player pos is 0 or lower in the x axis, he dies and it gets inside this if
		{
			_isDying = false;
			_dyingAnimation = false;
			_playerRigidBody.gravityScale = 0;
			_playerCollider.enabled = true;
			gameObject.transform.eulerAngles = Vector2.zero;
			GameManager.Instance.SetGameState(GameState.GameOver);					// set the gameState as gameover in order to allow obstacles and asteroids to be paused.
			_noControl = false;
			SoundManager.instance.Deathsounds.pitch = 1f;
			SoundManager.instance.Deathsounds.Stop();
			_windcape.Stop();
		}

		// Berserk starts when the projectile count goes above berserkProjectileLimit. Clearing
		// canBerserk stops it from restarting next frame. The last branch re-arms it once the
		// condition no longer holds.
		if (PersistentSingleton<GameManager>.Instance.ProjectileCount > berserkProjectileLimit && canBerserk) // if the projectile count  is higher than the max number we allow
		{																							// then we can berserk
			if(!GameManager.Instance._startBerserking)
			{
				StartCoroutine(Berserk(_berserkTime));													// And start the berserk coroutine that we determined with the seconds 
				canBerserk = false;																	// we set the berserk to false
			}
			
		}
		else if(_startingBerserk && GameManager.Instance.CurrentState == GameState.Gameplay)
		{
			// Delayed 0.2 s; the flag is cleared so it is queued only once.
			StartCoroutine(StartingBerserk(0.2f));
			_startingBerserk = false;
		}
		else if(!canBerserk) //else if the player can't berserk
		{
			canBerserk = true; // we set can berserk on true
		}

		if (_currentPlatform == Platform.Android) // check if we are using android 
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch[] touch = Input.touches;
				// With 1, the right half jumps and the left half shoots; with any other value, the
				// sides swap. Shooting also needs TouchPhase.Began, so a held finger fires once
				// while jumping keeps going.
				if(_invertedControls == 1)
				{
					if (touch[i].position.x > Screen.width * 0.5F) // once we tap on the right side of the screen
					{
						_jumpButtonDown = true;						// We set the jump button on true to activate the behaviour in the fixed update
					}
					if (touch[i].position.x < Screen.width * 0.5F && touch[i].phase == TouchPhase.Began && GameManager.Instance.ProjectileCount > 0 && GameManager.Instance.CurrentCharacterMode != CharacterMode.Berserk	&& GameManager.Instance.CurrentState != GameState.Pause && _canShoot)
					{
						Shoot();
					}
				}
				else
				{
					if (touch[i].position.x < Screen.width * 0.5F) // once we tap on the left side of the screen
					{
						_jumpButtonDown = true;						// We set the jump button on true to activate the behaviour in the fixed update
					}
					if (touch[i].position.x > Screen.width * 0.5F && touch[i].phase == TouchPhase.Began && GameManager.Instance.ProjectileCount > 0 && GameManager.Instance.CurrentCharacterMode != CharacterMode.Berserk	&& GameManager.Instance.CurrentState != GameState.Pause && _canShoot)
					{
						Shoot();
					}
				}
			}
			// _paused comes from OnApplicationPause, so leaving the app pauses the game on
			// Android.
			if(_paused && !_noControl)
			{
				GameManager.Instance.SetGameState(GameState.Pause);

				// Depending if we are paused or not, change the pause/play button
				Menus.Instance._pauseButton.sprite = GameManager.Instance.CurrentState == GameState.Gameplay ? UIManager.Instance.HudSprites["button-ingame-pause"] : UIManager.Instance.HudSprites["button-ingame-play"];
			}
		}
		if(!_noControl)
		{
			if(_playerRigidBody.velocity.y < 0) // while the player is falling we can do the collider spawn checks of where the players goes
			{
				// Bounds extents already include localScale. Dividing by localScale.y removes it,
				// so shrinking the player does not move the edge checks. Example: extents 0.5 at
				// scale 0.5, offset 2 gives 2.
				_colliderSizeY = _playerCollider.bounds.extents.y * _colliderOffset / transform.localScale.y; // get the collider size offset of the player circle collider

				_playerPos = Camera.main.WorldToViewportPoint(new Vector2(transform.position.x, transform.position.y + _colliderSizeY)); // get the position of the center of the circle collider into terms of viewportpoint for  collider spawn checks

				// Falling bands in viewport y: below 0 clamps, 0.2–0.5 places the vomit copy,
				// 0.17–0.2 enables the collider copy, and below 0.17 the copy follows. Exactly
				// 0.5, 0.2 or 0.17 fall into the final else and disable both copies.
				if(_playerPos.y < 0) // if the player's collider is too close to the screen border we stop the fall
				{
					_newPos = Camera.main.ViewportToWorldPoint(new Vector2(0, -0.091f + _colliderSizeY)); // we change space in order to work in viewport terms
					transform.position = new Vector3(transform.position.x, _newPos.y, transform.position.z); // we set the new position is stopping the player at the edge of the screen
					_duplicateCollider.enabled = false; // set the duplicate collider to false to avoid any collisions out of the screen
				}
				else if(_playerPos.y < 0.5f && _playerPos.y > 0.2f) // if the collider is spreading outside the screen is going to create a duplicate just after overspanning 20% of the screen
				{
					if (GameManager.Instance._startBerserking)
					{
						// vomit clone
						_newVomitPos = Camera.main.WorldToScreenPoint(new Vector2(0, transform.position.y - 2));
						// Going to screen space, adding pixelHeight and coming back moves the
						// point exactly one screen height up. Example: pixel y 100 on a 1080‑pixel
						// screen becomes 1180.
						_newVomitCollPos = Camera.main.ScreenToWorldPoint(new Vector2(0, _newVomitPos.y + Camera.main.pixelHeight));
						_vomitDuplicateObject.transform.position = new Vector3 (transform.position.x + gameObject.transform.localScale.x * 3.5f, _newVomitCollPos.y, transform.position.z);
						_vomitDuplicate.enabled = true;	// set the duplicate colldier to true	 
					}			
				}
				else if(_playerPos.y < 0.2f && _playerPos.y > 0.17f) // if the player is at the edge of the screen whe stop the player collider from expanding and we set the
				{																// expanded version to be activated so it can be used as ths same collider but pushed to the right side
					_newPos = Camera.main.ViewportToWorldPoint(new Vector2(0, 0.091f + _colliderSizeY));	// side of the screen
					_duplicateColliderObject.transform.position = new Vector3(transform.position.x, _newPos.y, transform.position.z);
					_duplicateCollider.enabled = true;
					if (GameManager.Instance._startBerserking)
					{
						_newVomitPos = Camera.main.WorldToScreenPoint(new Vector2(0, transform.position.y - 2));
						_newVomitCollPos = Camera.main.ScreenToWorldPoint(new Vector2(0, _newVomitPos.y + Camera.main.pixelHeight));
						_vomitDuplicateObject.transform.position = new Vector3 (transform.position.x + gameObject.transform.localScale.x * 3.5f, _newVomitCollPos.y, transform.position.z);
					}
				}
				else if(_playerPos.y < 0.17f)
				{
					_newPos = Camera.main.WorldToScreenPoint (new Vector2 (0, transform.position.y));
					// The copy stays one screen above, so whatever hits it at the top counts as
					// hitting the player.
					_newCollPos = Camera.main.ScreenToWorldPoint (new Vector2 (0, _newPos.y + Camera.main.pixelHeight));
					_duplicateColliderObject.transform.position = new Vector3 (transform.position.x, _newCollPos.y, transform.position.z); // place the duplicate one screen height above the player
				}

				else
				{
					_duplicateCollider.enabled = false; // when the player reaches a normal state inside the screen we set the expansion to false
					_vomitDuplicate.enabled = false;
				}
			}

			if(_playerRigidBody.velocity.y > 0) // while the player is climbing we can do the collider spawn checks of where the players goes
			{
				_colliderSizeY = gameObject.GetComponent<CircleCollider2D>().bounds.extents.y * _colliderOffset / transform.localScale.y; // get the collider size offset of the player circle collider
				
				_playerPos = Camera.main.WorldToViewportPoint(new Vector2(transform.position.x, transform.position.y - _colliderSizeY)); // get the position of the center of the circle collider into terms of viewportpoint for  collider spawn checks

				// This and the next check are standalone ifs, not part of the chain at 339. After
				// this clamp, the >0.85 branch still runs with the _playerPos computed before the
				// clamp.
				if(_playerPos.y > 1) // if the player's collider is too close to the screen border we stop the climb
				{
					_newPos = Camera.main.ViewportToWorldPoint(new Vector2(1, 1.091f - _colliderSizeY)); // we change space in order to work in viewport terms
					transform.position = new Vector3(transform.position.x, _newPos.y, transform.position.z); // we set the new position is stopping the player at the edge of the screen
					_duplicateCollider.enabled = false; // set the duplicate collider to false to avoid any collisions out of the screen
					_vomitDuplicate.enabled = false;
				}
				if (_playerPos.y > 0.5f && _playerPos.y < 0.8f && GameManager.Instance._startBerserking) // if the collider is spreading outside the screen is going to create a duplicate just after overspanning 20% of the screen
				{
					_vomitDuplicateObject.transform.position = new Vector3(1, _newPos.y, transform.position.z);
					_vomitDuplicate.enabled = true;	// set the duplicate colldier to true
				}
				if(_playerPos.y > 0.8f && _playerPos.y < 0.85f) // if the player is at the edge of the screen whe stop the player collider from expanding and we set the
				{																// expanded version to be activated so it can be used as ths same collider but pushed to the right side
					_newPos = Camera.main.ViewportToWorldPoint(new Vector2(1, 0.91f - _colliderSizeY));	// side of the screen
					_duplicateColliderObject.transform.position = new Vector3(transform.position.x, _newPos.y, transform.position.z);
					if (GameManager.Instance._startBerserking)
					{
						_vomitDuplicateObject.transform.position = new Vector3(1, _newPos.y + 2, transform.position.z);
						_vomitDuplicate.enabled = true;	
					}
					_duplicateCollider.enabled = true;
				}
				else if(_playerPos.y > 0.85f)
				{
					 _newPos = Camera.main.WorldToScreenPoint (new Vector2 (0, transform.position.y));
					// Mirror of the falling case: subtracting pixelHeight keeps the copy one
					// screen height below.
					_newCollPos = Camera.main.ScreenToWorldPoint (new Vector2 (0, _newPos.y - Camera.main.pixelHeight));
					_duplicateColliderObject.transform.position = new Vector3 (transform.position.x, _newCollPos.y, transform.position.z); // place the duplicate one screen height below the player

				}
				else
				{
					_duplicateCollider.enabled = false; // when the player reaches a normal state inside the screen we set the expansion to false
					_vomitDuplicate.enabled = false;
				}
			}
			// Tilt follows vertical speed: 5 units/s up gives 15 degrees.
			viking.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y, _playerRigidBody.velocity.y * 3);
		}
		
		if(_dyingAnimation) // if the player is dying
		{
			_vomitDuplicate.enabled = false;
			_duplicateCollider.enabled = false;
		}
	}
	// if our collider triggers the mushroom we play the sounds of collection we created
	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.gameObject.tag == "Mushroom")
		{
			SoundManager.instance.PlayCollectionSound();
		}
	}
	/// <summary>
	/// This function is created so we create a new projectile to be able to kill and cut down the obstacles of the scene
	/// </summary>
	void Shoot()
	{
		_newPos = (Vector2.zero * GameManager.Instance.ScaleSubstract) + new Vector2(transform.position.x, transform.position.y); // we create a new Vector2 to set the player position when
		// we shoot the projectile
		transform.localScale = new Vector2(transform.localScale.x - GameManager.Instance.ScaleSubstract, transform.localScale.y - GameManager.Instance.ScaleSubstract); // shrink the player by the scale substract amount
		// Each shot lowers gravity by 0.15, for example 2.05 to 1.9. The end of Berserk restores
		// 2.05.
		GetComponent<Rigidbody2D>().gravityScale -= 0.15f; // we substract 0.15 to the gravity scale to make him fall more gradually


		transform.position = _newPos;
		if(GameManager.Instance.spreadingProjectiles)
		{
			SoundManager.instance.PlaySpread();

			// Three hammers fanned at 0, +10 and -10 degrees. Projectile moves along its local
			// right, so the rotation sets the direction.
			PoolManager.SpawnPools["Misc"].Spawn("HammerSpread", _bulletStartPos.position, Quaternion.identity); // we make the start bullet position to spawn from the gameobject we created
			PoolManager.SpawnPools["Misc"].Spawn("HammerSpread", _bulletStartPos.position, Quaternion.Euler(0f, 0f, 10f));
			PoolManager.SpawnPools["Misc"].Spawn("HammerSpread", _bulletStartPos.position, Quaternion.Euler(0f, 0f, -10f));
		}
		else if(GameManager.Instance.projectilePenetration)
		{
			SoundManager.instance.PlayPenetrator();

			PoolManager.SpawnPools["Misc"].Spawn("HammerPene", _bulletStartPos.position, Quaternion.identity); // we make the start bullet position to spawn from the gameobject we created

		}
		else
		{
			SoundManager.instance.PlayProjectileSound();

			PoolManager.SpawnPools["Misc"].Spawn("Projectile", _bulletStartPos.position, Quaternion.identity); // we make the start bullet position to spawn from the gameobject we created
		}

		// Callers check ProjectileCount > 0 before calling, so the count does not go below zero
		// through Shoot.
		GameManager.Instance.ProjectileCount -= 1; // substract one to the current projectile value 
	}

	/// <summary>
	/// This function is created so the player can die in the scene when the player is damaged
	/// </summary>
	void KillPlayer()
	{
		// Runs once per death: clearing _isDying below stops Update from calling it again. High
		// gravity drops the body out of view.
		_playerRigidBody.gravityScale = 10;				// to make him fall to the abyss after a "death"
		GameManager.Instance._deathCounter++;
		PoolManager.SpawnPools["Misc"].Spawn("VikingDeath", transform.position, Quaternion.identity); // spawn the death effect
		SoundManager.instance.PlayDeathsound ();
		SoundManager.instance.PlayVikingDeathSound ();
		_playerCollider.enabled = false;				// set the collider 2d component false to avoid new collisons that can wrongly give false deaths
		_playerRigidBody.isKinematic = true;
		_playerRigidBody.isKinematic = false;
		// The small leftward push eventually takes x below 0, which triggers the game-over branch
		// in Update.
		_playerRigidBody.AddForce (Vector2.left * 0.25f, ForceMode2D.Impulse);
		_isDying = false;								// set this function false to avoid loop when we don't expect it to be
		_noControl = true;								// set the set control false to avoid the player movement.
		_dyingAnimation  = true;
	}
	/// <summary>
	/// This Berserk IEnumerator is to allow the script wait for a desired amount of time until the berserk mode is over. 
	/// </summary>
	/// <returns>The berserk.</returns>
	/// <param name="_time">Time.</param>
	IEnumerator Berserk(float _time)
	{						
		// Set first so Update does not start a second Berserk while this one runs.
		GameManager.Instance._startBerserking = true;
		GameManager.Instance._berserkAmount++;
		SoundManager.instance.PlayBerserksound ();
		// activate the shakecamera once the berserk is starting
		CameraShake.instance.ShakeCamera (_time);

		if (_startingBerserk) 
		{
			_startingBerserk = false;
		}

		GameManager.Instance.CurrentCharacterMode = CharacterMode.Berserk;	// set the charactermode as berserk

		// Narrow berserk limits. If the current speed is outside them, LerpSpeedReduce eases it in
		// over 0.3 s instead of the clamp snapping it.
		_maxVelocity = 5;	// set the max and min velocity to 5 and -5
		_minVelocity = -5;
		if(_playerRigidBody.velocity.y > _maxVelocity) // create a smooth reduction of speed if the characters current velocity is off-limits of
		{															// the berserk mode
			StartCoroutine(LerpSpeedReduce(0.3f, true));
		}
		else if(_playerRigidBody.velocity.y < _minVelocity)
		{
			StartCoroutine(LerpSpeedReduce(0.3f, false));
		}

		_vomitGO.SetActive (true);
		// Weakens the shake during berserk; it is set back to 3 when berserk ends.
		CameraShake.instance.shakeamount /= 1.8f;

		yield return new WaitForSeconds (_time);	// wait for the _time parameter

		_vomitGO.SetActive (false);
		CameraShake.instance.shakeamount = 3f;

		// End of berserk restores the normal state: scale 1, gravity 2.05, three projectiles,
		// Small mode, and speed limits -18..15.
		GameManager.Instance.Player.transform.localScale = Vector3.one;					// set the localscale of the player for game normal, we put it on 1, 1.
		GameManager.Instance.Player.GetComponent<Rigidbody2D> ().gravityScale = 2.05f;
		GameManager.Instance.ProjectileCount = 3;
		GameManager.Instance._startBerserking = false;
		PoolManager.SpawnPools["Misc"].Spawn("VikingDeath", transform.position, Quaternion.identity); // spawn the effect at the player position
		GameManager.Instance.CurrentCharacterMode = CharacterMode.Small;

		_maxVelocity = 15;	// set the max and min velocity to 15 and -18
		_minVelocity = -18;
		yield return null;
	}

	IEnumerator StartingBerserk(float _time)
	{
		yield return new WaitForSeconds (_time);
		// Tops the count up to 10, for example 4 becomes 10. A count already at 10 or more is left
		// as it is.
		for (int i = GameManager.Instance.ProjectileCount; i < 10; i++)
		{
			GameManager.Instance.ProjectileCount++;
		}
		GameManager.Instance.Player.transform.localScale = new Vector3(1.8f, 1.8f, 0);					// enlarge the player for the starting berserk
		// The starting berserk always lasts 20 seconds.
		StartCoroutine (Berserk (20));
	}
	// Lerp through frames in order to get a smooth reduction of velocity from the current state to the 
	// expected berserk max or min value
	IEnumerator LerpSpeedReduce (float lTime, bool positive)
	{
		_smoothenBerserk = true;

		// The start speed is captured once. t grows after each yield, so the first frame sets
		// exactly temp. At 60 fps with lTime 0.3, the ease takes about 18 frames and stops just
		// short of the limit. The clamp in FixedUpdate finishes it once _smoothenBerserk is false.
		float temp = _playerRigidBody.velocity.y;
		if (positive)
		{
			float t = 0;
			while( t < 1f) 
			{ 
				_playerRigidBody.velocity = new Vector2 (_playerRigidBody.velocity.x, Mathf.Lerp(temp, _maxVelocity, t));

				yield return null;
				t += Time.deltaTime / lTime;
			}
		}
		else
		{
			float t = 0;
			while( t < 1f) 
			{ 
				_playerRigidBody.velocity = new Vector2 (_playerRigidBody.velocity.x, Mathf.Lerp(temp, _minVelocity, t));
				
				yield return null;
				t += Time.deltaTime / lTime;
			}
		}
		_smoothenBerserk = false;
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		_paused = pauseStatus;
	}
	// decides if the shield should fade away or not.
	public IEnumerator FadeShield(float aValue, float aTime)
	{
		// Fades from the current alpha to aValue over aTime seconds. Update passes (0, 1), a
		// one‑second fade to transparent. Afterwards the shield is hidden and the double health is
		// used up.
		float alpha = _shieldRend.material.color.a;
		for (float t = 0.0f; t < 1.0f; t += Time.deltaTime/aTime)
		{
			Color newColor = _shieldRend.material.color;
			newColor.a = Mathf.Lerp(alpha, aValue, t);
			_shieldRend.material.color = newColor;
			yield return null;
		}
		_shield.SetActive(false);
		_doubleHealth = false;
		_fadeAway = false;
	}

	/// <summary>
	/// Restores full opacity on the shared material after a fade.
	/// </summary>
	public void ResetShieldAlpha()
	{
		Color newColor = _shieldRend.material.color;
		newColor.a = 1;
		_shieldRend.material.color = newColor;
	}
	// Invert the controls of the player. Get it from the playerpefs and store it after inverting
	public void InvertControls()
	{
		// Toggles from the stored value rather than the field. A missing key reads as 0 and
		// becomes 1. The result is mirrored to GameManager and saved.
		_invertedControls = PlayerPrefs.GetInt ("InvertedControls");
		if (_invertedControls == 0)
		{
			_invertedControls = 1;
		}
		else
		{
			_invertedControls = 0;
		}
		GameManager.Instance._invertedControlsGM = _invertedControls;
		PlayerPrefs.SetInt ("InvertedControls", _invertedControls);
	}
}
