// Store enums; a shop item's currency type is the item id it is paid in (as BUIStoreLackCurrencyModule reads it).
public static class IMCEnum
{
    public enum EBuyCurrency : int
    {
        COIN = 100,
        DIAMOND = 101,
        ENERGY = 102,
    }
}
