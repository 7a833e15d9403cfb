using UnityEngine;
using System.Collections.Generic;

public class SpriteManager : MonoBehaviour
{
    public static SpriteManager Instance = null;

    [SerializeField]
    private Sprite[] _backgroundSprites;

    private Dictionary<string, Sprite> _backgroundSpritesByName = new Dictionary<string, Sprite>();

    public Dictionary<string, Sprite> BackgroundSprites
    {
        get { return _backgroundSpritesByName; }
    }

    void Awake()
    {
        //Check if instance already exists
        if (Instance == null)
        {
            //if not, set instance to this
            Instance = this;
        }
        //If instance already exists and it's not this:
        else if (Instance != this)
        {
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a SpriteManager.
            Destroy(gameObject);
        }

        foreach (Sprite _sprite in _backgroundSprites)
        {
            _backgroundSpritesByName[_sprite.name] = _sprite;
        }
    }
}
