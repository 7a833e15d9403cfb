/*
 * Stretches a RectTransform to fill the screen in canvas units by dividing pixel size by the
 * canvas scale factor, so 1920x1080 at factor 2 gives 960x540.
 */
using UnityEngine;

public class ScreenScaler : MonoBehaviour
{
    [SerializeField]
    private RectTransform _rt;
    [SerializeField]
    private Canvas _c;
    void Start()
    {
        if (_rt.gameObject.name != "MainMenu")
        {
            _rt.sizeDelta = new Vector2(Screen.width / _c.scaleFactor, Screen.height / _c.scaleFactor);
        }
    }
    void Awake()
    {
        // The object named MainMenu is sized in Awake, before any Start runs; every other object
        // waits for Start.
        if (_rt.gameObject.name == "MainMenu")
        {
            _rt.sizeDelta = new Vector2(Screen.width / _c.scaleFactor, Screen.height / _c.scaleFactor);
        }
    }
    void Update()
    {

    }
}
