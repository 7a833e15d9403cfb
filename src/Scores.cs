/*
 * A serializable score entry that pairs a player name with a score and the difficulty it was set
 * on.
 */
using UnityEngine;

[System.Serializable]
public class Scores
{
    public int _score;
    public string _name;
    public GameDifficulties _difficulty;

    public Scores(string _name, int _score, GameDifficulties _difficulty)
    {
        this._name = _name;
        this._score = _score;
        this._difficulty = _difficulty;
    }
}
