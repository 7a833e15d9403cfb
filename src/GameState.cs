/// <summary>
/// Five states; GameOver counts a run down, and leaving Pause hides the pause menu.
/// </summary>
public enum GameState
{
    InMenus,
    Gameplay,
    GameOver,
    Pause,
    Quit
}
