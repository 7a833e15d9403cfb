/*
 * A UI manager built on PersistentSingleton that indexes HUD sprites by name and switches menu
 * panels. Each direct child of the scene object named Menus is a panel named after a MenuState.
 * Start shows MainMenu, and SetMenuState records the state and activates only the matching panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIManager : PersistentSingleton<UIManager>
{
    [SerializeField]
    private Sprite[] _hudSprites;

    private Dictionary<string, Button> _menuButtons = new Dictionary<string, Button>();
    private Dictionary<string, Sprite> _hudSpritesByName = new Dictionary<string, Sprite>();
    private MenuState _currentMenuState;
    private Transform _menus;

    public Dictionary<string, Button> MenuButtons
    {
        get { return _menuButtons; }
    }

    public Dictionary<string, Sprite> HudSprites
    {
        get { return _hudSpritesByName; }
    }

    public MenuState CurrentMenuState
    {
        get { return _currentMenuState; }
    }

    public override void Awake()
    {
        base.Awake();
        foreach (Sprite _sprite in _hudSprites)
        {
            // A later sprite with the same name replaces an earlier one, where Add would throw.
            _hudSpritesByName[_sprite.name] = _sprite;
        }
        // Menus is found by name in Awake, so it must exist in the scene by then; SetMenuState
        // reads only its direct children.
        _menus = GameObject.Find("Menus").transform;
    }

    void Start()
    {
        SetMenuState(MenuState.MainMenu);
    }

    // Shows the panel named after the state and hides the others; a state with no panel of its own leaves them as they are
    public void SetMenuState(MenuState _state)
    {
        _currentMenuState = _state;
        bool _hasPanel = false;
        foreach (Transform _panel in _menus)
        {
            if (_panel.name == _state.ToString())
            {
                _hasPanel = true;
            }
        }
        if (!_hasPanel)
        {
            return;
        }
        foreach (Transform _panel in _menus)
        {
            _panel.gameObject.SetActive(_panel.name == _state.ToString());
        }
    }
}
