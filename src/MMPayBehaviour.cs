/*
 * Connects Unity code to payment methods on the current Android activity. MMInitSdk, MMDoPay and
 * MMDoQuery each fetch the activity from UnityPlayer. Each then calls the activity's init, order
 * or query method, passing the activity itself as the first argument, and logs any exception
 * instead of rethrowing it. MMDoPay also stores a success callback and a fail callback, which
 * OnPurchaseSucess and OnPurchaseFail later run.
 */
using System;
using UnityEngine;

public class MMPayBehaviour : MonoBehaviour
{
    private static MMPayBehaviour m_Instance;

    public static MMPayBehaviour Instance
    {
        get { return m_Instance; }
    }

    public string Message;

    private UnityEngine.Events.UnityAction Callback_PurchaseSuccess;
    private UnityEngine.Events.UnityAction Callback_PurchaseFail;

    public void Awake()
    {
        // Each Awake overwrites the static instance, so with several copies the last one awakened
        // wins.
        m_Instance = this;
    }

    public void MMInitSdk()
    {
        try
        {
            using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("init", currentActivity);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public void MMDoPay(string _payCode, UnityEngine.Events.UnityAction _CallbackSuccess, UnityEngine.Events.UnityAction _CallbackFail)
    {
        try
        {
            using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("order", currentActivity, _payCode);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
        // The callbacks are stored even when the Java call throws, and they replace those from any
        // earlier MMDoPay.
        Callback_PurchaseSuccess = _CallbackSuccess;
        Callback_PurchaseFail = _CallbackFail;
    }

    public void MMDoQuery(string _payCode)
    {
        try
        {
            using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("query", currentActivity, _payCode);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public void PayResult(string _str)
    {
        // The raw result text is kept as it arrives, with no parsing.
        Message = _str;
    }

    public void OnPurchaseSucess()
    {
        // The callbacks are not cleared after running, so a repeated success or fail notification
        // runs them again.
        if (!object.ReferenceEquals(Callback_PurchaseSuccess, null))
        {
            Callback_PurchaseSuccess();
        }
    }

    public void OnPurchaseFail()
    {
        if (!object.ReferenceEquals(Callback_PurchaseFail, null))
        {
            Callback_PurchaseFail();
        }
    }
}
