/*
 * Generic singleton base that survives scene loads.
 */
using UnityEngine;

public class PersistentSingleton<T> : MonoBehaviour where T : Component {
    #region Singleton
    public static T _instance;
    public static T Instance {
        get {
            if(_instance == null) {
                // Lazily creates a GameObject named after T when none exists.
                _instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return _instance;
        }
    }
    #endregion
    public virtual void Awake() {
        DontDestroyOnLoad(gameObject);

        // The first instance wins; later ones destroy themselves.
        if (_instance == null) {
            _instance = this as T;
        } else {
            Destroy(gameObject);
        }
    }
}
