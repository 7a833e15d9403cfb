using UnityEngine;

public class GameMgrPasser : MonoBehaviour
{
    public static GameMgrPasser instance = null;

    // the game's figures, passed on for the achievements
    public float _easyScore;
    public float _mediumScore;
    public float _hardScore;
    public float _vikingScore;
    public float _collectiveScore;
    public float killedEnemies;
    public float maxScore;
    public float multiplier;
    public float projectileCount;
    public float shotProjectiles;
    public float _mushroomAmountTotal;
    public float _planetPhaseAmounts;
    public float _berserkAmountInRun;
    public float _enemiesKilledTotal;
    public float _bubbleScoreTotal;
    public int _mushroomsInRun;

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
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a GameMgrPasser.
            Destroy(gameObject);
        }

        _mushroomAmountTotal = PlayerPrefs.GetInt("Mushrooms");
    }

    void Update()
    {
        _collectiveScore = (float)GameManager.Instance.PlayerHighScore;
        switch (GameManager.Instance.CurrentDifficulty)
        {
            case GameDifficulties.Easy:
                _easyScore = _collectiveScore;
                break;
            case GameDifficulties.Medium:
                _mediumScore = _collectiveScore;
                break;
            case GameDifficulties.Hard:
                _hardScore = _collectiveScore;
                break;
            case GameDifficulties.Viking:
                _vikingScore = _collectiveScore;
                break;
        }
        if (_collectiveScore > maxScore)
        {
            maxScore = _collectiveScore;
        }

        multiplier = (float)GameManager.Instance.PlayerMultiplier;
        projectileCount = GameManager.Instance.ProjectileCount;
        shotProjectiles = GameManager.Instance._shotProjectiles;
        _planetPhaseAmounts = GameManager.Instance._asteroidPhaseNmb;
        _berserkAmountInRun = GameManager.Instance._berserkAmount;

        DataManager _dm = FortuneWheelNew.Instance._dm;
        killedEnemies = _dm._killedEnemiesAmount;
        _enemiesKilledTotal = _dm._killedEnemiesAmount;
        _bubbleScoreTotal = _dm._bubbleScore;
        // written back so that GameManager's save keeps the mushrooms collected
        _dm._mushroomAmount = (int)_mushroomAmountTotal;
    }
}
