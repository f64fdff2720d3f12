// The currencies a cost is paid in, by their item ids (100 gold, 101 diamond, 102 fuel, as BUIModCurrency shows them).
public enum EN_ConsumeType : int
{
    GOLD = 100,
    DIAMOND = 101,
    BIOH = 102,
}
