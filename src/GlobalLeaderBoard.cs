using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Linq;

public class GlobalLeaderBoard : MonoBehaviour
{
    public static GlobalLeaderBoard Instance = null;

    public string mStatus;  // shown on the score screen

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
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a GlobalLeaderBoard.
            Destroy(gameObject);
        }
    }

    public void GlobalHighScores()
    {
        if (Social.localUser.authenticated)
        {
            LoadScores();
        }
        else
        {
            Social.localUser.Authenticate(success => {
                if (success)
                {
                    LoadScores();
                }
                else
                {
                    mStatus = "Could not sign in to Google Play";
                }
            });
        }
    }

    // the leaderboard that the run's score was reported to, best first, one a line
    void LoadScores()
    {
        string _leaderboard;
        switch (GameManager.Instance.CurrentDifficulty)
        {
            case GameDifficulties.Easy:
                _leaderboard = "LEADERBOARD_ID_EASY";
                break;
            case GameDifficulties.Medium:
                _leaderboard = "LEADERBOARD_ID_MEDIUM";
                break;
            case GameDifficulties.Hard:
                _leaderboard = "LEADERBOARD_ID_HARD";
                break;
            case GameDifficulties.Viking:
                _leaderboard = "LEADERBOARD_ID_VIKING";
                break;
            default:
                mStatus = "No leaderboard for " + GameManager.Instance.CurrentDifficulty;
                return;
        }

        Social.LoadScores(_leaderboard, scores => {
            if (scores.Length == 0)
            {
                mStatus = "No scores yet";
                return;
            }
            mStatus = string.Empty;
            foreach (IScore _score in scores.OrderByDescending(x => x.value))
            {
                mStatus = mStatus + _score.value + "\n";
            }
        });
    }
}
