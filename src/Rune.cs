/*
 * A pick-up that also drifts left by its speed times the game speed.
 */
using UnityEngine;

public class Rune : PickUp
{
	public override void Update(){
		base.Update ();
	transform.position += Vector3.left * MovementSpeed * GameManager.Instance.GameSpeed * Time.deltaTime;
	}
}
