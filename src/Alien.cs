/*
 * Moves an enemy left by its speed times the game speed. It sends the enemy back to the Enemies
 * pool when it passes the camera's left edge, or when a projectile hits it, which also counts a
 * kill.
 */
using UnityEngine;

public class Alien : MonoBehaviour
{
	[SerializeField]
	private float _movementSpeed;

	private float _colliderSize;

	void Awake(){
		_colliderSize = gameObject.GetComponent<Collider2D>().bounds.extents.x;
	}

	void Update(){
		transform.position += Vector3.left * _movementSpeed * GameManager.Instance.GameSpeed * Time.deltaTime;
		// The collider's right edge is used, so the whole body must be off screen before the enemy
		// goes.
		Vector3 _pos = Camera.main.WorldToViewportPoint(new Vector2(transform.position.x + _colliderSize, 0));

		if (_pos.x < 0) {
			PoolManager.SpawnPools["Enemies"].Despawn(transform, PoolManager.SpawnPools["Enemies"].transform);
		}
	}

	void OnTriggerEnter2D(Collider2D _other){
		if(_other.gameObject.GetComponent<Projectile>() != null){
			FortuneWheelNew.Instance._dm._killedEnemiesAmount ++;
			PoolManager.SpawnPools["Enemies"].Despawn(transform, PoolManager.SpawnPools["Enemies"].transform);
		}
	}
}
