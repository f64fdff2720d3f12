/*
 * Bridges Unity to Java methods on the current Android activity. The last component to run Awake
 * is kept as Instance. Each public method looks up the UnityPlayer class, fetches its static
 * currentActivity and invokes one named Java method on it. The using blocks release both JNI
 * references after every call. These calls work only in the Android player, and a null activity
 * makes them do nothing.
 */
using UnityEngine;

public class BKCScheduleAndroidMethod : MonoBehaviour
{
    private string m_Message;

    private static BKCScheduleAndroidMethod m_Instance;
    private string androidJavaClassName = "com.unity3d.player.UnityPlayer";

    public static BKCScheduleAndroidMethod Instance
    {
        get { return m_Instance; }
    }

    public string Message
    {
        get { return m_Message; }
    }

    public void Awake()
    {
        m_Instance = this;
    }

    //init sdk
    //登录标志  true：需要登录 false：不需要
    public void MzInitSdk(bool _isLogin)
    {
        // The class and activity are looked up again on every call instead of being cached, so
        // each method stands alone and needs no setup order.
        using (AndroidJavaClass jc = new AndroidJavaClass(androidJavaClassName))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                if (jo != null)
                {
                    // Here the activity is also passed as the first Java argument, and the same
                    // holds for login, levelUp and pay. The pause and resume calls pass no
                    // arguments.
                    jo.Call("initSdk", jo, _isLogin);
                }
            }
        }
    }

    //登录接口
    public void MzLogin()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(androidJavaClassName))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                if (jo != null)
                {
                    jo.Call("login", jo);
                }
            }
        }
    }

	//等级提交
	public void MzLevelUp(string _serverId, string _serverName, string _playerName, int _rolelevel)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(androidJavaClassName))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                if (jo != null)
                {
                    jo.Call("levelUp", jo, _serverId, _serverName, _playerName, _rolelevel);
                }
            }
        }
    }

	//支付接口
	//serverId ---角色所在服务器ID
	//serverName ---所在的服务器名字
	//playerName ---角色名称
	//rolelevel ---角色等级
	//orderId ---商户订单号
	//money ---支付金额
	//ratio ---收取比例
	//goods -----商品简要描述
	public void MzPay(BKMzPayData _PayData)
    {
        // A null payload is ignored and nothing is sent.
        if (null == _PayData)
            return;

        // The overload takes rolelevel second, right after serverId, so the fields are passed in
        // that order, not in the order listed in the comments above.
        MzPay(_PayData.serverId, _PayData.rolelevel, _PayData.serverName, _PayData.playerName, _PayData.orderId, _PayData.money, _PayData.ratio, _PayData.goods);
    }

	public void MzPay(string _serverId, int _rolelevel, string _serverName, string _playerName, string _orderId, int _money, int _ratio, string _goods)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(androidJavaClassName))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                if (jo != null)
                {
                    // Argument order and types must match the Java method's signature, or the JNI
                    // call fails at run time.
                    jo.Call("pay", jo, _serverId, _rolelevel, _serverName, _playerName, _orderId, _money, _ratio, _goods);
                }
            }
        }
    }

    //暂停统计接口
    public void MzGameOnPause()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(androidJavaClassName))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                if (jo != null)
                {
                    jo.Call("GameOnPause");
                }
            }
        }
    }

    //恢复统计接口
    public void MzGameOnResume()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(androidJavaClassName))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                if (jo != null)
                {
                    jo.Call("GameOnResume");
                }
            }
        }
    }
}
