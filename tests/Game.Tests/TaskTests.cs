/*
 * Opens the task window from the main menu and reads the screen text dump, the live player in
 * BBase.MY and PlayerPrefs. Lines counts exact trimmed lines, so a bare "Finished" marker is told
 * apart from longer lines that contain the word. Renewal is forced by storing the previous
 * day-of-year under "DailyTask" and then reopening. Exception logging is captured through
 * Application.logMessageReceived while the hangar is used.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Daily tasks, chests and achievements (BUIAchievementWindow), from the title screen.
public class TaskTests : GameTest
{
    static int Lines(string screen, string line)
    {
        // The match is exact after trimming, so a line that contains "Finished" among other text
        // is not counted.
        return screen.Split('\n').Count(l => l.Trim() == line);
    }

    void ToTasks()
    {
        ToMainMenu();
        Run("tap AchievementButton", "wait 1");
    }

    [Fact]
    public void DailyTasksCountWhatThePlayerDoesAndRenewOnANewDay()
    {
        ToTasks();
        string s = Screen();
        Assert.Equal(1, Lines(s, "Finished"));             // the login at the title
        Assert.Contains("Count \"0/20\"", s);

        // Exchanging counts both as a finished task and as 10 of the 20 diamonds; the grade goes
        // from 20 for the login to 40.
        Run("tap GoButton#3", "tap OKButton", "wait 1");    // "exchange coins" -> the exchange dialog: 10 diamonds
        s = Screen();
        Assert.Equal(2, Lines(s, "Finished"));
        Assert.Contains("Count \"10/20\"", s);              // the 10 diamonds count once
        Assert.Equal(40, BBase.MY.GetCurGrade());

        Run("wait 2");
        // Storing yesterday's day number makes the next visit see a new day, which resets the
        // counts and leaves only the login finished, at grade 20.
        PlayerPrefs.SetInt("DailyTask", DateTime.UtcNow.DayOfYear - 1);
        ToTasks();
        s = Screen();
        Assert.Equal(1, Lines(s, "Finished"));
        Assert.Contains("Count \"0/1\"", s);
        Assert.Contains("Count \"0/20\"", s);
        Assert.Equal(20, BBase.MY.GetCurGrade());
    }

    [Fact]
    public void AReachedChestShowsItsItemsAndIsClaimedOnceAcrossARestart()
    {
        ToTasks();                                          // the login's 20 points reach the first chest
        // Chest 2 is not reached, so it offers only the back button; chest 1 offers its items and
        // a claim.
        Run("tap Chest2");
        Assert.Contains("Text \"返 回\"", Screen());
        Run("tap ChestItemBtn", "tap Chest1");
        string s = Screen();
        Assert.Contains("Name \"金币\"", s);
        Assert.Contains("Count \"500\"", s);
        Assert.Contains("Text \"领 取\"", s);

        Run("tap ChestItemBtn", "wait 2");
        // The chest's 500 of item 100 on top of 5000 gives 5500.
        Assert.Equal(5500, BBase.MY.GetItemCount(100));

        // After reopening, chest 1 offers only the back button and item 100 stays at 5500, so the
        // claim is not repeated.
        ToTasks();
        Run("tap Chest1");
        Assert.Contains("Text \"返 回\"", Screen());
        Run("tap ChestItemBtn", "wait 1");
        Assert.Equal(5500, BBase.MY.GetItemCount(100));
    }

    [Fact]
    public void AReachedAchievementIsClaimedFromItsPopupAndTheChainMovesOn()
    {
        ToMainMenu();
        BBase.MY.UseItem(100, 1000);                        // what a purchase in coins does
        Run("wait 1", "tap AchievementButton", "wait 1", "tap AchievementTab");
        string s = Screen();
        Assert.Contains("Count \"1000/1000\"", s);
        Assert.Contains("AchievementTab [toggle: on]\n          Text \"Achievements\"\n          RedDot", s);

        // Claiming opens a popup listing the rewards; the coins come only after ReceiveButton is
        // tapped.
        Run("tap ClaimButton#6", "wait 1");
        s = Screen();
        Assert.Contains("ReceiveButton [button]", s);
        Assert.Contains("Count \"1000\"", s);
        Assert.Contains("Count \"2\"", s);

        Run("tap ReceiveButton", "wait 1");
        s = Screen();
        // Item 100 goes from 5000, less 1000 spent, plus the 1000 reward, back to 5000. The chain
        // then moves to a 5000 target and the tab's red dot is gone.
        Assert.Equal(5000, BBase.MY.GetItemCount(100));
        Assert.Equal(7, BBase.MY.GetItemCount(103));
        Assert.Contains("Name \"挥金如土\"", s);
        Assert.Contains("Count \"0/5000\"", s);
        Assert.DoesNotContain("Text \"Achievements\"\n          RedDot", s);
    }

    [Fact]
    public void AnAchievementSavedUnderAStageTheTableNoLongerHasLeavesTheStartAndTheListWorking()
    {
        // Puts a tpUpPlane achievement with ID 103 and NextID -1 into the save before start.
        ToMainMenuWith(s => s.AchevenmentDic.Add(new BTaskData.AchievementTask { Type = BTaskData.TaskType.tpUpPlane, ID = 103, NextID = -1 }));
        string thrown = null;
        // Keeps only the first exception message logged while the hangar is used.
        Application.LogCallback caught = (c, st, t) => { if (t == LogType.Exception) thrown = thrown ?? c; };
        Application.logMessageReceived += caught;
        Run("tap HangarButton", "wait 2", "tap AttRow/EnhanceBtn", "wait 1", "tap ReturnBtn", "wait 2");   // counts for that chain
        // The handler is removed before the assertion, so it does not outlive the test even when
        // that assertion fails.
        Application.logMessageReceived -= caught;
        Assert.Null(thrown);
        Run("tap AchievementButton", "wait 1", "tap AchievementTab", "wait 1");
        Assert.Contains("Name \"突破极限\"", Screen());
    }

    [Fact]
    public void TabsSwitchTheListsAndGoOpensTheScreenForTheTask()
    {
        ToTasks();
        string s = Screen();
        Assert.Contains("DailyModule", s);
        Assert.DoesNotContain("AchievementModule", s);
        // The daily module is shown first with its tab on; each tab shows only its own module.
        Assert.Contains("DailyTab [toggle: on]\n          Text \"Daily\"\n          RedDot", s);

        Run("tap AchievementTab", "wait 1");
        s = Screen();
        Assert.Contains("AchievementModule", s);
        Assert.DoesNotContain("DailyModule", s);

        Run("tap DailyTab", "wait 1", "tap GoButton#1", "wait 2");   // "finish levels" -> the map
        s = Screen();
        Assert.Contains("Mod_Map(Clone)", s);
        Assert.DoesNotContain("Mod_Achievement", s);
    }
}
