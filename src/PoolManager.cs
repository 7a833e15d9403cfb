using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static registry of every SpawnPool in the scene, keyed by game object name.
/// </summary>
public class PoolManager : MonoBehaviour
{
	/* This class should be the only way to gain access to gameobjects in our game and in return
	 * we'll height and efficient perfomance i terms of instantiate and destorying objects.
	 */


	static Dictionary<string, SpawnPool> _spawnPools;

	//Lets us reach this dictionary trough this class
	public static Dictionary<string, SpawnPool> SpawnPools 
	{
		get { return _spawnPools; }
		set { _spawnPools = value; }
	}


	void Awake ()
	{
		_spawnPools = new Dictionary<string, SpawnPool>();
		SpawnPool[] pools = FindObjectsOfType (typeof (SpawnPool)) as SpawnPool[];
		//Get all the spawnpools in the scene
		foreach (SpawnPool sp in pools)
		{
			//Add them to the dictionary they put them in
			_spawnPools.Add(sp.transform.name, sp);
		}
	}


	void OnDestroy ()
	{
		// After this, SpawnPools is null until another PoolManager wakes.
		_spawnPools.Clear ();
		_spawnPools = null;
	}
}
