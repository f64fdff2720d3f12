// Where a gained item came from, passed to BMy.AddItem as its flag; BMyBag.UploadTalkingdata counts 2 as a non-bought gain.
public enum EItemSource : int
{
    isGift = 2,
}
