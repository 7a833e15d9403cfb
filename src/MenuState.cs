/// <summary>
/// Eight menu screens, numbered 0 to 7 in the order declared.
/// </summary>
public enum MenuState
{
    MainMenu,
    FortuneWheelScreen,
    DifficultySelection,
    InGame,
    Pause,
    ScoreScreen,
    Options,
    AchievementScreen
}
