// Stand-in for EasyStoreKit's StoreKitProduct (a product the App Store returned).
public class StoreKitProduct
{
    public string identifier;
}
