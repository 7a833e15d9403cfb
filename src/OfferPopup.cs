using UnityEngine;
using UnityEngine.Advertisements;

public class OfferPopup : MonoBehaviour
{
    public static OfferPopup Instance = null;

    public GameObject OfferPopupObj;
    public int PlayThroughs;    // runs left before the offer shows

    private bool _runCounted;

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
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of an OfferPopup.
            Destroy(gameObject);
        }
    }

    void Start()
    {
        OfferPopupObj.SetActive(false);
    }

    void Update()
    {
        // each run that ends counts down, and the offer shows on the score screen when none are left
        if (GameManager.Instance.CurrentState == GameState.GameOver)
        {
            if (!_runCounted)
            {
                _runCounted = true;
                PlayThroughs--;
                if (PlayThroughs <= 0)
                {
                    Menus.Instance.ActivatePopup(OfferPopupObj);
                }
            }
        }
        else
        {
            _runCounted = false;
        }
    }

    public void AdShowing()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    // a finished ad gives one more boosted run
    private void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            GameManager.Instance._boostAmount++;
            GameManager.Instance._powerUpAmountForUI++;
            GameManager.Instance.SetUpgradeInPP();
        }
    }
}
