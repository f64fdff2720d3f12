/*
 * Persistent singleton holding the message center; its static methods forward posts, sends and
 * handler registration to it, and do nothing when the instance or center is missing.
 */
using UnityEngine;
using NL.U3D.Frame;
using NL.U3D.Frame.Message;

public class Root: MonoBehaviour
{
    private static Root mInstance;
    public NFMSGCenter msgCenter;
    
    public static Root Instance
    {
        get
        {
            if(mInstance!=null)
                return mInstance;
            // With no instance yet, loads the sc_intro scene and returns null; every access before
            // a Root wakes asks for the load again.
            Application.LoadLevel("sc_intro");
            return null;
        }
    }
    void Awake()
    {
        // Only the first Root is kept across scene loads; later ones stay as ordinary objects.
        if(mInstance==null)
        {
            mInstance=this;
            DontDestroyOnLoad(gameObject);
        }
    }
    
    public void TestDebug(string _str)
    {
        Debug.Log(_str);
    }
    
    #region Messages
    public static void PostMessage(int _ID, int _LParam, int _HParam, object _Data)
    {
        if(Instance!=null&&Instance.msgCenter!=null)
        {
            Instance.msgCenter.PostMSG(_ID, _LParam, _HParam,_Data);
        }
    }

    public static void SendMessage(int _ID, int _LParam, int _HParam, object _Data)
    {
        if(Instance!=null&&Instance.msgCenter!=null)
        {
            Instance.msgCenter.SendMSG(_ID, _LParam, _HParam,_Data);
        }
    }
    
    public static void RegisterMSGHandler(MSGDelegate _MSGD, params int[] _WatchIDs)
    {
        if(Instance!=null&&Instance.msgCenter!=null)
            Instance.msgCenter.RegisterDelegate(_MSGD, _WatchIDs);
    }
    #endregion
}
