/*
 * Keeps one persistent list of player scores, taken from a HighScoreData asset when the object
 * wakes. It returns the scores for a chosen difficulty, ordered highest first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HighScoreManager : PersistentSingleton<HighScoreManager>
{
    const int _playerHighScoresLength = 5;

    List<Scores> _playerHighScores;
    HighScoreData _data;

    public List<Scores> PlayerHighScores
    {
        get
        {
            return _playerHighScores;
        }

        set
        {
            _playerHighScores = value;
        }
    }

    public void Awake()
    {
        _playerHighScores = new List<Scores>();
        _data = Resources.Load<HighScoreData>("Data/HighScoreData");
        // The manager's list and the asset's list are the same List object, so scores added later
        // also change the loaded asset in memory.
        _playerHighScores = _data._playerHighScores;
    }

    public void AddHighScore(string _name, int _score, GameDifficulties _difficulty)
    {
        _playerHighScores.Add(new Scores(_name, _score, _difficulty));
    }


    public Scores[] FindAndOrderHighScores(GameDifficulties _difficulty)
    {
        Scores[] _pb = System.Array.FindAll(_playerHighScores.ToArray(), x => x._difficulty == _difficulty);
        // For example, scores 30, 90 and 50 for one difficulty come back as 90, 50, 30.
        _pb = _pb.OrderByDescending(_x => _x._score).ToArray();

        return _pb;
    }
}
