/*
 * Asset holding the list of player scores that HighScoreManager loads from Resources.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class HighScoreData : ScriptableObject
{
    public List<Scores> _playerHighScores = new List<Scores>();
}
