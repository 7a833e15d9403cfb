using UnityEngine;

public class SparksScript : MonoBehaviour
{

    public float timer;
    private float _t;
    public ParticleSystem _ps;
    // Use this for initialization
    void Start()
    {
        _t = timer;
    }

    /// <summary>
    /// Pooled sparks are re-enabled on reuse, so the countdown restarts here, not only in Start.
    /// </summary>
    void OnEnable()
    {
        _t = timer;
    }
    // Update is called once per frame
    void Update()
    {
        _t -= Time.deltaTime;
        if (_t < 0)
        {
            // Once time runs out, the object goes back to the Misc pool, parented under the pool's
            // transform.
            PoolManager.SpawnPools["Misc"].Despawn(transform, PoolManager.SpawnPools["Misc"].transform);
        }
    }

}
