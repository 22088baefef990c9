/// <summary>
/// Enumerates six values with implicit numbers, from Like at 0 to Formulary at 5.
/// </summary>
public enum typeFreeCoin
{
    Like,
    Post,
    Twitter,
    Aarki,
    AddFriend,
    Formulary
}
