/*
 * Scrolls a pickup left at game speed. When the player touches it, it grows the player, adds to
 * the lifetime mushroom count that achievements read, and spawns particles.
 */
using UnityEngine;

public class Mushroom : PickUp
{
	public override void Update(){
		base.Update ();
	transform.position += Vector3.left * MovementSpeed * GameManager.Instance.GameSpeed * Time.deltaTime;
	}
	public override void OnTriggerEnter2D(Collider2D _other){

		base.OnTriggerEnter2D (_other);
		if(_other.gameObject.tag == "Player"){



			// Converting the Vector2 to the scale sets z to 0.
			GameManager.Instance.Player.transform.localScale = new Vector2(GameManager.Instance.Player.transform.localScale.x +  GameManager.Instance.ScaleSubstract,GameManager.Instance.Player.transform.localScale.y + GameManager.Instance.ScaleSubstract);

		GameMgrPasser.instance._mushroomAmountTotal ++;

		PoolManager.SpawnPools ["Misc"].Spawn("MushroomParticles",transform.position,Quaternion.identity);
		

		
		}
	}
}
