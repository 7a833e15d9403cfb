/// <summary>
/// Run difficulties valued 0 to 4; GlobalLeaderBoard has no leaderboard for Prilly.
/// </summary>
public enum GameDifficulties
{
    Easy,
    Medium,
    Hard,
    Viking,
    Prilly
}
