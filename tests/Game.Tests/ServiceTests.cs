/*
 * Drives the game through the GameTest harness's Run commands and checks what the notification,
 * analytics and console code records: LocalNotification.Notifications keyed by notification id,
 * the analytics plugin's Events and Sessions lists, and the rendered screen text. The notification
 * and analytics collections are static, so each test clears the ones it reads before acting;
 * otherwise entries left by earlier tests could satisfy its lookups.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The services with no screen of their own: local notifications (CNotificationBehaviour), analytics
// (TalkingDataStatistics through CSdkDataListener) and the debug consoles (NFDebug).
public class ServiceTests : GameTest
{
    [Fact]
    public void PauseSchedulesTheDailyReminderBeforeNoonAndQuitTheReturnReminder()
    {
        LocalNotification.Notifications.Clear();
        ToMainMenu();
        Run("pause", "resume");
        // The expectation depends on the wall clock, so the same run can take either branch; id 0
        // is looked up only when the current hour is before 12.
        if (DateTime.Now.Hour < 12)
            Assert.Equal(86400, LocalNotification.Notifications[0].RepeatInterval);    // every day at 12:00
        else
            Assert.False(LocalNotification.Notifications.ContainsKey(0));              // today's 12:00 has passed
        Run("quit");
        // Indexing the dictionary throws KeyNotFoundException if quitting registered no id 2001,
        // which fails the test at this line.
        LocalNotification.Pending back = LocalNotification.Notifications[2001];
        // 24 * 60 * 60 = 86400 seconds, one day after quitting.
        Assert.Equal(24 * 60 * 60, back.Delay);
        Assert.Equal("倒霉熊对您发起了召唤", back.Message);
    }

    [Fact]
    public void AnalyticsGetsTheSessionAndWhatThePlayerSpendsAndGets()
    {
        TalkingDataPlugin.Events.Clear();
        TalkingDataPlugin.Sessions.Clear();
        ToMainMenu();
        Assert.Equal("YOUR_TALKINGDATA_APP_ID", TalkingDataPlugin.CurrentSession.AppId);
        Run("tap AddCoinButton", "tap OKButton", "wait 1");             // 10 diamonds for coins
        // The value 10 matches the diamonds the one coin exchange spends.
        Assert.Contains(TalkingDataPlugin.Events, e => e.Label == "消耗统计" && (int)e.Parameters["每日钻石消耗"] == 10);
        Assert.Contains(TalkingDataPlugin.Events, e => e.Label == "产出统计" && e.EventId == "游戏统计");
        Run("quit");
        // Last() throws on an empty list, so at least one session must have been recorded before
        // quitting set its Stopped value.
        Assert.NotNull(TalkingDataPlugin.Sessions.Last().Stopped);
        Assert.True(PlayerPrefs.GetFloat("GameLife") < 60f);    // minutes played, not counted from year 1
    }

    [Fact]
    public void DebugConsolesShowTheLogOnlyWhileOpen()
    {
        Boot();
        new GameObject("Console1").AddComponent<NL.U3D.Frame.NFDebug>();
        new GameObject("Console2").AddComponent<NL.U3D.Utilities.NFDebug>();
        GameObject frame = new GameObject("NFrame");
        // This console is parented under the NFrame object before the NFrame component is added.
        new GameObject("Console3", typeof(NFDebug)).transform.SetParent(frame.transform);
        frame.AddComponent<NFrame>();
        // One short wait lets the three new components run their first frame before anything is
        // logged or read.
        Run("wait 0.1");
        Debug.Log("before");
        // Exactly three lines reading "  button: V" means each closed console shows only its
        // toggle.
        Assert.Equal(3, Run("screen").Split('\n').Count(l => l == "  button: V"));

        Run("tap V", "tap V", "tap V");                                 // each console's toggle opens it
        Debug.Log("seen");
        NFrame.Debug.Log("framed");
        string s = Run("screen");
        Assert.Equal(2, s.Split('\n').Count(l => l.EndsWith("[Log ]:<<<seen")));   // the two logMessageReceived listeners
        Assert.Contains("[Log ]:<<<framed", s);                       // NFrame's console gets what is logged to it
        Assert.DoesNotContain("before", s);
        // Each tap on A closes one open console; once all three are closed, no log text is left on
        // screen.
        Run("tap A", "tap A", "tap A");
        Assert.DoesNotContain("seen", Run("screen"));
    }
}
