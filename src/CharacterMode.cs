/// <summary>
/// Five character modes, valued 0 to 4 in the order shown.
/// </summary>
public enum CharacterMode
{
    Small,
    Normal,
    Medium,
    Big,
    Berserk
}
