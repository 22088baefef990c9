/// <summary>
/// Names six coin package items, numbered implicitly 0 to 5, with END at 6.
/// </summary>
public enum StoreItens
{
    INAPP_COINPKG1,
    INAPP_COINPKG2,
    INAPP_COINPKG3,
    INAPP_COINPKG4,
    INAPP_COINPKG5,
    INAPP_COINPKG6,
    END

}
