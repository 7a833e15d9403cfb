using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public class LocalHighScores : MonoBehaviour
{
    List<float> _localEasy;
    List<float> _localMedium;
    List<float> _localHard;
    List<float> _localViking;

    public List<float> LocalEasyScores
    {
        get
        {
            return _localEasy;
        }

        set
        {
            _localEasy = value;
        }
    }

    public List<float> LocalMediumScores
    {
        get
        {
            return _localMedium;
        }

        set
        {
            _localMedium = value;
        }
    }

    public List<float> LocalHardScores
    {
        get
        {
            return _localHard;
        }

        set
        {
            _localHard = value;
        }
    }

    public List<float> LocalVikingScores
    {
        get
        {
            return _localViking;
        }

        set
        {
            _localViking = value;
        }
    }

    public static LocalHighScores Instance = null;

	// Use this for initialization
	void Start ()
    {
        LoadLBData();
	}

    private void Awake()
    {
        //Check if instance already exists
        if (Instance == null)
        {   //if not, set instance to this
            Instance = this;
        }
        //If instance already exists and it's not this:
        else if (Instance != this)
        {
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of LocalHighScores.
            Destroy(gameObject);
        }

        //Assign lists
        _localEasy = new List<float>();
        _localMedium = new List<float>();
        _localHard = new List<float>();
        _localViking = new List<float>();
    }

    // Update is called once per frame
    void Update ()
    {
		
	}

    /// <summary>
    /// Only this method keeps the list at ten entries or fewer. Once full, sorting ascending makes
    /// the first smaller item the lowest; [3,5,...] with 4 replaces 3. An amount not above the
    /// lowest is dropped.
    /// </summary>
    public void AddToLocalScores(float _amount, List<float> _localHighscores)
    {
        int i = 0;

        //If the list is less than 10, add to the list
        if (_localHighscores.Count < 10)
        {
            _localHighscores.Add(_amount);
        }
        //If the list is bigger than or equal to 10, replace the lowest number if the _amount is higher
        else
        {
            _localHighscores.Sort();
            foreach (float item in _localHighscores)
            {
                if (item < _amount)
                {
                    _localHighscores[i] = _amount;
                    // Returning at once matters: writing through the indexer invalidates the
                    // enumerator, so continuing the loop would throw.
                    return;//Exit when found
                }
                i++;
            }
        }
    }

    /// <summary>
    /// Sorts the caller's list in place, leaving it descending. Values truncate toward zero (9.7
    /// shows "9"), and every line ends with a newline.
    /// </summary>
    public string ReturnLocalScores(List<float> _localHighscores)
    {
        string _text = string.Empty;
        int i = 0;

        _localHighscores.Sort();
        _localHighscores.Reverse();

        foreach (float item in _localHighscores)
        {
            //convert to int 
            i = (int)item;
            _text = _text + i.ToString() + "\n";
        }

        return _text;
    }

    public void SaveLBData()
    {
        LeaderBoardData _data = new LeaderBoardData();
        _data._ezScore = LocalEasyScores;
        _data._medScore = LocalMediumScores;
        _data._hardScore = LocalHardScores;
        _data._vikScore = LocalVikingScores;

        // Overwrites the whole file with all four lists.
        File.WriteAllText(Application.persistentDataPath + "/Leaderboards.dat", JsonUtility.ToJson(_data));
    }

    public void LoadLBData()
    {
        if (File.Exists(Application.persistentDataPath + "/Leaderboards.dat"))
        {
            LeaderBoardData _data;
            try
            {
                _data = JsonUtility.FromJson<LeaderBoardData>(File.ReadAllText(Application.persistentDataPath + "/Leaderboards.dat"));
            }
            catch (System.ArgumentException)
            {
                // Invalid JSON keeps the current lists unchanged.
                return;
            }

            if (_data == null)
            {
                return;
            }

            // Replaces the list references, so lists obtained earlier no longer receive updates.
            LocalEasyScores = _data._ezScore;
            LocalMediumScores = _data._medScore;
            LocalHardScores = _data._hardScore;
            LocalVikingScores = _data._vikScore;
        }
    }

    private void CopyListMembersToAnother(List<float> _original, List<float> _target)
    {
        _target.Clear();
        foreach (var item in _original)
        {
            _target.Add(item);
        }
    }
}

/// <summary>
/// Field names are the JSON keys; renaming one stops existing saves loading it.
/// </summary>
[System.Serializable]
class LeaderBoardData
{
    public List<float> _ezScore;
    public List<float> _medScore;
    public List<float> _hardScore;
    public List<float> _vikScore;
}
