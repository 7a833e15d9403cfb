using UnityEngine;
public class Projectile : MonoBehaviour 
{
	// The speed the projectile should travel in. The script should be located on the projectile.
	public float _speed;							// The speed at which the bullet should be travelling.
	float _colliderSize;

	public GameObject _addColliderObject;
	public BoxCollider2D _addCollider;
	float _colliderSizeY;
	Vector2 _newCollPos;
	Vector2 _newPos;

	// The increasing factors to determine the multipliers that the hammers are depending on
	// the score multiplier.
	public double easyMultiplier = 8;
	public double mediumMultiplier = 4;
	public double hardMultiplier = 3;
	public double vikingMultiplier = 3;

	/// <summary>
	/// We get the size of the projectile box collider in order to move it 
	/// so it can get out  of the camera view, so then we can despawn it or get rid of it
	/// </summary>
	void Start () 
	{
		// Half-width, used to test the trailing edge so the projectile despawns only after it
		// fully leaves the right side.
		_colliderSize = gameObject.GetComponent<BoxCollider2D>().bounds.extents.x;	// we get the horizontal extent of the collider
		_colliderSizeY = gameObject.GetComponent<BoxCollider2D> ().bounds.extents.y;
		_addColliderObject.SetActive (false);
		AddCheck ();
	}

	void OnEnable()
	{
		_addColliderObject.SetActive (false);
		AddCheck ();
		// Counts every shot, because pooled projectiles are enabled again on each spawn.
		PersistentSingleton<GameManager>.Instance._shotProjectiles++;
	}


	void Update () 
	{
		transform.Translate(Vector3.right * _speed * Time.deltaTime); // magnitude and direction of the movement of the bullet


		Vector3 pos = Camera.main.WorldToViewportPoint(new Vector2(transform.position.x - _colliderSize, transform.position.y));
		if(PersistentSingleton<GameManager>.Instance.spreadingProjectiles)
		{
			// Spread hammers fly at an angle, so they also despawn once 20% past the top or
			// bottom.
			if(pos.x > 1f || pos.y > 1.2f || pos.y < -0.2f)
			{
				PoolManager.SpawnPools["Misc"].Despawn(transform, PoolManager.SpawnPools["Misc"].transform);
			}
		}
		else if(pos.x > 1f) // check in viewport terms if the projectile exceeds the boundaries of the screen
		{
			PoolManager.SpawnPools["Misc"].Despawn(transform, PoolManager.SpawnPools["Misc"].transform);
		}

	}

	/// <summary>
	/// When our projectile makes the trigger on the asteroid or the obstacle we do a certain behaviour depending if the projectile
	/// is piercing or not
	/// </summary>
	/// <param name="_other">Other.</param>
	void OnTriggerEnter2D(Collider2D _other)
	{
		if(_other.gameObject.tag == "FlyingAlien")
		{
			// The bonus depends on difficulty. Medium and Easy also add multiplierAdd; for
			// example, Easy with multiplierAdd 1 adds 9.
			switch(PersistentSingleton<GameManager>.Instance.CurrentDifficulty)
			{
			case GameDifficulties.Viking:
				GameManager.Instance.PlayerMultiplier += vikingMultiplier;
				break;
			case GameDifficulties.Hard:
				GameManager.Instance.PlayerMultiplier += hardMultiplier;
				break;
			case GameDifficulties.Medium:
				GameManager.Instance.PlayerMultiplier += mediumMultiplier + GameManager.Instance.multiplierAdd;
				break;
			case GameDifficulties.Easy:
				GameManager.Instance.PlayerMultiplier += easyMultiplier + GameManager.Instance.multiplierAdd;
				break;
			}
			PoolManager.SpawnPools["Misc"].Spawn("Hammerimpact", new Vector2(_other.gameObject.transform.position.x, _other.gameObject.transform.position.y), Quaternion.identity); // spawn the impact effect
			// Penetrating projectiles keep flying after a hit.
			if(!PersistentSingleton<GameManager>.Instance.projectilePenetration)
			{
				PoolManager.SpawnPools["Misc"].Despawn(transform, PoolManager.SpawnPools["Misc"].transform);
			}
		}
		else if(_other.gameObject.tag == "Asteroid" && !PersistentSingleton<GameManager>.Instance.projectilePenetration)
		{
			PoolManager.SpawnPools["Misc"].Despawn(transform, PoolManager.SpawnPools["Misc"].transform);
		}
	}

	/// <summary>
	/// Mirrors the player's edge duplicate. Near the bottom (below 0.3) the extra collider goes one
	/// screen height above; near the top (above 0.7) it goes one screen height below. It uses the
	/// player's last edge-check position and runs on every spawn.
	/// </summary>
	void AddCheck() // activate addcollider if player shoots at asteroid level
	{
		if(PlayerControls.Instance._playerPos.y < 0.3f)
		{
			_newPos = Camera.main.WorldToScreenPoint (new Vector2 (0, transform.position.y));
			_newCollPos = Camera.main.ScreenToWorldPoint (new Vector2 (0, _newPos.y + Camera.main.pixelHeight));
			_addColliderObject.transform.position = new Vector3 (transform.position.x, _newCollPos.y, transform.position.z); // place the extra collider one screen height above
			_addColliderObject.SetActive(true);
		}
		if(PlayerControls.Instance._playerPos.y > 0.7f)
		{
			_newPos = Camera.main.WorldToScreenPoint (new Vector2 (0, transform.position.y));
			_newCollPos = Camera.main.ScreenToWorldPoint (new Vector2 (0, _newPos.y - Camera.main.pixelHeight));
			_addColliderObject.transform.position = new Vector3 (transform.position.x, _newCollPos.y, transform.position.z); // place the extra collider one screen height below
			_addColliderObject.SetActive(true);
		}
	}
}
