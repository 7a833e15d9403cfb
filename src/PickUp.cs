/*
 * Pooled pickup that returns itself to the "PickUps" pool once it has fully passed the left edge
 * of the main camera view. It also returns itself when the Player-tagged object touches it, after
 * applying its effect.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider2D))]
public class PickUp : MonoBehaviour {
    [SerializeField]
    private float _movementSpeed;

    private float _colliderSize;
    private EffectType _currentEffectType;

    public float ColliderSize {
        get { return _colliderSize; }
    }

    public float MovementSpeed {
        get
        {
            return _movementSpeed;
        }
        set
        {
            _movementSpeed = value;
        }
    }

    public virtual void Awake() {
        _colliderSize = gameObject.GetComponent<BoxCollider2D>().bounds.extents.x;
        // The effect is chosen by the runtime class name; only MushRoom sets AddProjectile, and
        // other types keep the field's default.
        if (GetType().Name == "MushRoom") {
            _currentEffectType = EffectType.AddProjectile;
        } 
    }

    public virtual void Update() {
        // Tests the collider's right edge, using the half-width stored in Awake.
        Vector3 _pos = Camera.main.WorldToViewportPoint(new Vector2(transform.position.x + _colliderSize, 0));

        if (_pos.x < 0) {
            PoolManager.SpawnPools["PickUps"].Despawn(transform, PoolManager.SpawnPools["PickUps"].transform);
        }
    }

    public virtual void OnTriggerEnter2D(Collider2D _other) {
        if (_other.gameObject.tag == "Player") {
            AddEffect(_currentEffectType);
            PoolManager.SpawnPools["PickUps"].Despawn(transform, PoolManager.SpawnPools["PickUps"].transform);
        }
    }

    public void AddEffect(EffectType _type) {
        switch (_type) {
            case EffectType.AddProjectile:
                GameManager.Instance.ProjectileCount++;
                break;
            // Any other effect type does nothing.
            default:
                break;
        }
    }
}
