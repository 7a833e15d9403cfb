/// <summary>
/// Four phases, numbered 0 to 3 in the order they are declared.
/// </summary>
public enum GamePhase
{
    Normal,
    Cloud,
    Standard,
    Meteriote
}
