/*
 * Covers the start of the game: Boot shows the title, the start button leads to the main menu
 * showing the first-run currencies, and a second Boot reloads what the previous run saved.
 * LoginProgress reads the login task's progress so the value can be compared across the restart.
 */
using System.Linq;
using Xunit;

// The start: title screen to main menu, and the save kept across a restart.
public class StartTests : GameTest
{
    static int LoginProgress()
    {
        // First throws if the daily list has no login task, so the test fails here rather than
        // with a wrong number.
        return BBase.MY.MyDailyList.First(t => t.Type == BTaskData.TaskType.tpLogin).CurConditionVaule;
    }

    [Fact]
    public void StartButtonLeadsToTheMainMenuWithTheSavedCurrencies()
    {
        Boot();
        Assert.Contains("StartButton [button]", Screen());

        Run("wait 2", "tap StartButton", "wait 3");

        string screen = Screen();
        Assert.Contains("Mod_Main(Clone)", screen);
        Assert.Contains("Coin \"5000\"", screen);
        Assert.Contains("Diamond \"100\"", screen);
        Assert.Contains("Fuel \"50\"", screen);
    }

    [Fact]
    public void WhatARunChangesIsLoadedByTheNextStart()
    {
        ToMainMenu();
        int login = LoginProgress();
        Assert.True(login > 0);
        // Adds 250 of item 100, the coin count shown as 5000 at start, so the reloaded count must
        // be 5000 + 250 = 5250.
        BBase.MY.AddItem(100, 250, 1);
        Run("wait 2");

        Boot();
        Run("wait 2");
        Assert.Equal(5250, BBase.MY.GetItemCount(100));
        Assert.Equal(login, LoginProgress());
    }
}
