/*
 * On release of Key, sends a "Shop" request through ICWebCenter; the callback copies the reply's
 * error code, result and text into public fields for viewing.
 */
using UnityEngine;
using NL.Web;
public class ICDemo_PageCall : MonoBehaviour {

    public int EROR;
    public string Result;
    public string Text;
    public KeyCode Key = KeyCode.A;
    void Start()
    {
    }
    void Update()
    {
        if (Input.GetKeyUp(Key))
        {
            ICWebRequester _req = new ICWebRequester("Shop", new ICWebCallBack(OnShopResponse));
            ICWebCenter.Request(_req);
        }
    }

    void OnShopResponse(string url, NWResult result)
    {
        EROR = result.Error;
        Result = result.Result;
        Text = result.ResultText;
    }
}
