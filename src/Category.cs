/// <summary>
/// Enumerates four categories with fixed explicit integer values 0 through 3.
/// </summary>
public enum Category
{
    GamesAndroid = 0,
    GameIOS = 1,
    Debug = 2,
    IOS_FREE = 3,
}
