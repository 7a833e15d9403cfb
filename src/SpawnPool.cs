/*
 * Pools transforms by prefab name so they are reused instead of re-created. Spawn takes the most
 * recently despawned instance of that name, or else instantiates the matching template; it then
 * reparents, places and activates the instance and records it as out. Despawn deactivates and
 * reparents the instance, and files it as ready under its name only if it was out.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnPool : MonoBehaviour
{
    [SerializeField]
    private Transform[] _prefabs;   // inactive templates of what this pool spawns

    // the instances that are out and still to be despawned
    private List<Transform> _despawnedObjects = new List<Transform>();
    // the despawned instances waiting to be used again, by prefab name
    private Dictionary<string, List<Transform>> _readyObjects = new Dictionary<string, List<Transform>>();

    public List<Transform> DespawnedObjects
    {
        get { return _despawnedObjects; }
    }

    public Transform Spawn(string prefabName)
    {
        return Spawn(prefabName, Vector3.zero, Quaternion.identity);
    }

    public Transform Spawn(string prefabName, Vector3 pos)
    {
        return Spawn(prefabName, pos, Quaternion.identity);
    }

    public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
    {
        Transform _instance;
        List<Transform> _ready;
        if (_readyObjects.TryGetValue(prefabName, out _ready) && _ready.Count > 0)
        {
            // Last in, first out: taking from the end of the list avoids shifting the rest.
            _instance = _ready[_ready.Count - 1];
            _ready.RemoveAt(_ready.Count - 1);
        }
        else
        {
            // The name must match a template, or Find yields null and Instantiate throws. The
            // clone is renamed so that Despawn files it under the same key it was asked for by.
            _instance = Instantiate(System.Array.Find(_prefabs, x => x.name == prefabName));
            _instance.name = prefabName;
        }
        _instance.parent = transform;
        _instance.position = pos;
        _instance.rotation = rot;
        _instance.gameObject.SetActive(true);
        _despawnedObjects.Add(_instance);
        return _instance;
    }

    public void Despawn(Transform instance, Transform parent)
    {
        instance.gameObject.SetActive(false);
        instance.parent = parent;
        // an instance already despawned is not kept twice
        if (_despawnedObjects.Remove(instance))
        {
            if (!_readyObjects.ContainsKey(instance.name))
            {
                _readyObjects.Add(instance.name, new List<Transform>());
            }
            _readyObjects[instance.name].Add(instance);
        }
    }
}
