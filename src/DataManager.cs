using UnityEngine;

public class DataManager : MonoBehaviour
{
    // The player's saved totals; GameManager loads and saves them
    public int _playerXp;
    public int _playerLvl;
    public int _killedEnemiesAmount;
    public int _bubbleScore;
    public int _mushroomAmount;
    public int _spins;
}
