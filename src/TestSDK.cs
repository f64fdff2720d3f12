/*
 * Stub purchase handle: Buy logs, then at once reports success for the given ID through the
 * callback when one is given.
 */
using UnityEngine;

public class TestSDK : MonoBehaviour, SDKConection.IMarketSDKHandle
{
    public void Buy(string _IdentityID, SDKConection.SellBack_DiamStore _SellBack)
    {
        Debug.Log("对接购买00000000");
        if (_SellBack != null)
        {
            _SellBack(_IdentityID, true, "TeskSDK");
        }
    }
}
