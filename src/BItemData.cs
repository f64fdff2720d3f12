// An item held in the bag (BMyBag): its id, the count held and its depot table row.
public class BItemData {
	public int ID;
	public int Count;
	public BDItemInfo DataInfo;
}
