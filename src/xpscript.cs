using UnityEngine;
using UnityEngine.UI;

public class xpscript : MonoBehaviour
{
    public static xpscript instance = null;

    [SerializeField]
    private Image _xpBar;

    void Awake()
    {
        //Check if instance already exists
        if (instance == null)
        {
            //if not, set instance to this
            instance = this;
        }
        //If instance already exists and it's not this:
        else if (instance != this)
        {
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of an xpscript.
            Destroy(gameObject);
        }
    }

    // the player's progress from the previous level's requirement to this level's
    public void setBar()
    {
        float _levelXp = GameManager.Instance._xpReqForLvl - GameManager.Instance._previousXpReq;
        if (_levelXp == 0)
        {
            _xpBar.fillAmount = 0;
        }
        else
        {
            _xpBar.fillAmount = Mathf.Clamp01((FortuneWheelNew.Instance._dm._playerXp - GameManager.Instance._previousXpReq) / _levelXp);
        }
    }
}
