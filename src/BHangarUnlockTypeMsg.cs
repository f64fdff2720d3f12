/// <summary>
/// Constant unlock codes: 0 for buying and 1 for an item.
/// </summary>
public class BHangarUnlockTypeMsg
{
	public const int BuyUnlock = 0;
	public const int ItemUnlock = 1;
}
