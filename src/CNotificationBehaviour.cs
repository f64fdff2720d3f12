/*
 * Schedules local notifications for the game from a MonoBehaviour singleton. Pausing the app sets
 * up a daily repeating reminder, and destroying the component queues a one-shot reminder one day
 * out. CNotificationData records carry a begin time, a delay in seconds and a notification id, and
 * NotifList holds them. SaveNotificationMsg writes that list as JSON to PlayerPrefs, and
 * InitNotificationMsg reads the same key back, cancels the saved ids and re-sends entries not yet
 * due. CleanNotification cancels the fixed ids 0 and 1 and every id in NotifList.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine.UI;

public class CNotificationData {
    public string NotificationID;
    public string Title;//标题
    public string Text;//内容
    /// <summary>
    /// Delay in seconds counted from BeginTime; the due time is BeginTime plus LeftSecond, which
    /// InitNotificationMsg and CheckDateNotifictionMsg compare against now.
    /// </summary>
    public int LeftSecond;//发起通知秒数
    public DateTime BeginTime;//发起通知时间
    public int AndroidNotifiID;
}

public class CNotificationBehaviour : MonoBehaviour
{
    /// <summary>
    /// Set by Awake, so it is null until an instance wakes, and it points to whichever instance
    /// woke last.
    /// </summary>
    private static CNotificationBehaviour mInstance;
    public static CNotificationBehaviour Instance
    {
        get
        {
            return mInstance;
        }
    }
    
    private Dictionary<string, int> DicAndroidNotification = new Dictionary<string, int>();
    private List<CNotificationData> NotifList = new List<CNotificationData>();

    public static void NotificationMessage(string Title, string message, int hour, bool isRepeatDay)
    {
        //实现:每天的xx小时提醒一次
        int year = DateTime.Now.Year;//年  
        int month = DateTime.Now.Month;//月  
        int day = DateTime.Now.Day;//日  
        // The DateTime constructor throws ArgumentOutOfRangeException when hour is outside 0 to
        // 23.
        DateTime newDate = new DateTime(year, month, day, hour, 0, 0);//每天这个特时间发送一次推送  
        NotificationMessage(Title, message, newDate, isRepeatDay);
    }
    /// <summary>  
    /// 本地推送消息  
    /// </summary>  
    /// <param name="message">推送消息内容</param>  
    /// <param name="newDate">推送时间</param>  
    /// <param name="isRepeatDay">是否每天推送</param>  
    public static void NotificationMessage(string Title, string message, DateTime newDate, bool isRepeatDay)
    {

        // Nothing is scheduled once the target time has passed; with hour 12 from
        // OnApplicationPause, pausing at 13:00 schedules nothing.
        if (newDate > System.DateTime.Now)//要提醒的时间大于系统当前时间  
        {
            // Whatever hour newDate has, the delay counts to the next 12:00 local time and the
            // notification repeats every 86400 seconds. At 09:30:00 the else branch gives 3*3600 -
            // 1800 - 0 = 9000 s; at 15:00:00 this branch gives 86400 - 10800 = 75600 s, which is
            // noon the next day.
            if (DateTime.Now.Hour >= 12)
            {
                //剩余秒数
                long remainSec = (86400 - ((DateTime.Now.Hour - 12) * 60 * 60 + DateTime.Now.Minute * 60 + DateTime.Now.Second));
                // Sent with id 0, one of the two fixed ids CleanNotification cancels.
                LocalNotification.SendRepeatingNotification(0, remainSec, 86400, Title, message, new Color32(0xff, 68, 68, 255), true,true,true,"");
            }
            else
            {
                long remainSec = ((12 - DateTime.Now.Hour) * 60 * 60 - DateTime.Now.Minute * 60 - DateTime.Now.Second);
                LocalNotification.SendRepeatingNotification(0, remainSec, 86400, Title, message, new Color32(0xff, 68, 68, 255), true, true, true, "");
            }
            
        }
    }

    public void Awake()
    {
        mInstance = this;
    }
    public void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            //开始本地推送
            NotificationMessage("倒霉熊对您发起了召唤", "极速模式已经开启，快来挑战把", 12, true);
        }
        else
        {
        }
    }

	// Use this for initialization
	void Start () {
	}

    /// <summary>
    /// 调用此方法去加载目前为止推送信息并进行判断剔除
    /// </summary>
    private void InitNotificationMsg()
    {
        //初始化后的不适合数据、以及推送信息
        List<CNotificationData> AfterInitNotifcation = null;
        //从注册表加载初始的数据
        string NotifiSaveData = PlayerPrefs.GetString("NotificationMsgData");
        if (!string.IsNullOrEmpty(NotifiSaveData) && !string.Equals(NotifiSaveData, "[]")) 
        {
            AfterInitNotifcation = JsonReader.Deserialize<List<CNotificationData>>(NotifiSaveData);
        }
        //重新重释放非必要信息,并重新注入查表计数事件
        CheckDateNotifictionMsg();

        //如果加载后的列表不是空则将列表载入
        if (AfterInitNotifcation != null)
        {
            BDebugLog.Log(string.Format("Func:InitNotificationMsg, NotifiSaveData:{0}",NotifiSaveData),this.gameObject);
            //获取保存的notifcationList并发起推送
            //清理旧的推送信息
            foreach (CNotificationData notif in AfterInitNotifcation)
            {
                LocalNotification.CancelNotification(notif.AndroidNotifiID);
            }
            //重新发起通知
            foreach (CNotificationData SingaleNotification in AfterInitNotifcation)
            {
                //加载非法空推送
                if(SingaleNotification == null)
                    continue;
                //时间已经过去就从列表中移除
                else if (SingaleNotification.BeginTime.AddSeconds(SingaleNotification.LeftSecond) <= DateTime.Now)
                {
                    NotifList.Remove(SingaleNotification);
                }
                else
                {
                    this.NotificationMessage(SingaleNotification);
                }
            }
        }
    }

    /// <summary>
    /// The delay runs from the moment of this call, not from the record's BeginTime.
    /// </summary>
    public void NotificationMessage(CNotificationData _notifData)
    {
        //每个推送都会发起
        LocalNotification.SendNotification(_notifData.AndroidNotifiID, _notifData.LeftSecond, _notifData.Title, _notifData.Text, Color.white, true, true, true, "", LocalNotification.NotificationExecuteMode.Inexact);
    }

    /// <summary>
    /// 清除所有的推送
    /// </summary>
    public void CleanNotification()
    {
        LocalNotification.CancelNotification(0);
        LocalNotification.CancelNotification(1);
        foreach (CNotificationData data in NotifList)
        {
            LocalNotification.CancelNotification(data.AndroidNotifiID);
        }
    }

    /// <summary>
    /// 直接关闭推送
    /// </summary>
    public void CleanNotification(string NotifID)
    {
    }

    void OnDestroy()
    {

        CNotificationData notif = new CNotificationData();
        notif.NotificationID = "OutlineCall 7days";
        notif.BeginTime = System.DateTime.Now;
        // 24 * 60 * 60 = 86400 s, so the reminder with id 2001 fires one day after the component
        // is destroyed.
        notif.LeftSecond = 24 * 60 * 60;
        notif.Title = "倒霉熊皇牌空战";
        notif.Text = "倒霉熊对您发起了召唤";
        notif.AndroidNotifiID = 2001;
        NotificationMessage(notif);
    }

    #region MYSelf

    private void InitFixedNotification()
    {
    }

    private void OnGUI()
    {
    }

    #endregion

    void CheckDateNotifictionMsg()
    {
        // Iterates a ToArray copy so that Remove on NotifList doesn't break the enumeration.
        // Entries whose due time is still in the future are removed, so only those already due
        // stay in the list.
        foreach (CNotificationData nodeNotif in NotifList.ToArray())
        {
            //如果没有到达通知时间就释放移除列表
            if (nodeNotif.BeginTime.AddSeconds(nodeNotif.LeftSecond) > DateTime.Now)
            {
                NotifList.Remove(nodeNotif);
            }
        }

    }

    private void SaveNotificationMsg()
    {
        // Uses the same PlayerPrefs key that InitNotificationMsg reads; PlayerPrefs.Save isn't
        // called here.
        string notifListJson = JsonWriter.Serialize(NotifList);
        PlayerPrefs.SetString("NotificationMsgData", notifListJson);
    }
}
