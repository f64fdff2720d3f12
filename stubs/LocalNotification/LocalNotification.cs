// Stand-in for the Android local-notification plugin (LocalNotification): no device, keeps the pending notifications in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalNotification
{
    public enum NotificationExecuteMode
    {
        Inexact = 0,
        Exact = 1,
        ExactAndAllowWhileIdle = 2
    }

    /// <summary>What was sent for one id. Delay and RepeatInterval are in seconds; RepeatInterval 0 = one-off.</summary>
    public class Pending
    {
        public int Id;
        public long Delay;
        public long RepeatInterval;
        public DateTime Due;
        public string Title;
        public string Message;
        public Color32 BgColor;
        public bool Sound;
        public bool Vibrate;
        public bool Lights;
        public string BigIcon;
        public NotificationExecuteMode ExecuteMode;
    }

    /// <summary>Pending notifications by id; sending again with the same id replaces the earlier one.</summary>
    public static readonly Dictionary<int, Pending> Notifications = new Dictionary<int, Pending>();

    public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor,
        bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "",
        NotificationExecuteMode executeMode = NotificationExecuteMode.Inexact)
    {
        Notifications[id] = new Pending { Id = id, Delay = delay, RepeatInterval = 0, Due = DateTime.Now.AddSeconds(delay),
            Title = title, Message = message, BgColor = bgColor, Sound = sound, Vibrate = vibrate, Lights = lights,
            BigIcon = bigIcon, ExecuteMode = executeMode };
    }

    public static void SendRepeatingNotification(int id, long delay, long timeout, string title, string message, Color32 bgColor,
        bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "")
    {
        Notifications[id] = new Pending { Id = id, Delay = delay, RepeatInterval = timeout, Due = DateTime.Now.AddSeconds(delay),
            Title = title, Message = message, BgColor = bgColor, Sound = sound, Vibrate = vibrate, Lights = lights,
            BigIcon = bigIcon, ExecuteMode = NotificationExecuteMode.Inexact };
    }

    public static void CancelNotification(int id)
    {
        Notifications.Remove(id);
    }
}
