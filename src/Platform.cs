/// <summary>
/// Target platforms: Android is 0 and iOS is 1.
/// </summary>
public enum Platform
{
    Android,
    iOS
}
