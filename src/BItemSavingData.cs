// One bag entry as the save (BSaving.PlayerInfo.Bag) stores it: item id and count.
[System.Serializable]
public class BItemSavingData {
	public int ID;
	public int Count;
}
