/*
 * Exercises the map screen: locked chapters and levels, the chapter it opens on, starting a level,
 * the daily cap, sweeping and the bonus level. Most tests boot from a default save or from one
 * edited by ToMainMenuWith before the game starts. Cleared builds a finished level record with all
 * three achievements. Results are checked on screen, in the live BBase.MY data and in Saved().
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The map (BUIMap): choosing chapters and levels, starting a level, sweeping, the bonus level.
public class MapTests : GameTest
{
    /// <summary>
    /// A finished level with all three star achievements set, which sweeping requires;
    /// ALevelWithoutAllThreeStarsCannotBeSwept clears Perfect on one to break that.
    /// </summary>
    static BSaving.SFLevelInfo Cleared(int id)
    {
        return new BSaving.SFLevelInfo { ID = id, Star = 3, AllKillEnemy = true, TreasureEnemy = true, Perfect = true, LevelState = (int)EMyLevelState.lsFinish };
    }

    [Fact]
    public void ChoosingALevelShowsItsInfoWhileLockedChaptersAndLevelsStayLocked()
    {
        ToMainMenu();
        // The taps on the locked chapter toggle and level 2 still find their buttons, so Run
        // passes, but they open no page and no level info.
        Run("tap MapButton", "wait 2", "tap Chapter2Toggle", "tap Level2");
        string screen = Screen();
        Assert.DoesNotContain("Chapter2Page", screen);
        Assert.Contains("Level2 [button: disabled]", screen);
        Assert.Contains("BonusLevelButton [button: disabled]", screen);
        Assert.DoesNotContain("LevelInfoMod", screen);
        // The three star objects are listed with no text between them.
        Assert.Contains("LevelStar\n              Star1\n              Star2\n              Star3", screen);   // greyed, not hidden

        Run("tap Level1");
        screen = Screen();
        Assert.Contains("LevelNameTx \"第 1 关\"", screen);
        Assert.Contains("LevelStateTx \"未通关\"", screen);
        Assert.Contains("CombatPointTx \"50\"", screen);
        Assert.Contains("Desc \"获得秘宝\"", screen);
        Assert.Contains("FightCountTex \"今日剩余 5 / 5\"", screen);
        Assert.Contains("Count \"250\"", screen);
    }

    [Fact]
    public void TheMapOpensOnTheChapterOfTheLastLevel()
    {
        ToMainMenuWith(s =>
        {
            // Levels 1 to 5 come out cleared and level 6 unplayed. With LastLevel 6 the map opens
            // on chapter 2, and switching to chapter 1 shows level 5 enabled.
            s.Map.Levels = Enumerable.Range(1, 5).Select(Cleared).Append(new BSaving.SFLevelInfo { ID = 6 }).ToArray();
            s.Map.Chapters = new[] { new BSaving.SFChapterInfo { ID = 1 }, new BSaving.SFChapterInfo { ID = 2 } };
            s.Map.LastLevel = 6;
        });
        Run("tap MapButton", "wait 2");
        string screen = Screen();
        Assert.Contains("Chapter2Page", screen);
        Assert.Contains("Level7 [button: disabled]", screen);
        Assert.Equal(6, BBase.MY.MyMap.LastLevel);

        Run("tap Chapter1Toggle");
        Assert.Contains("Level5 [button]", Screen());
    }

    [Fact]
    public void StartingALevelCountsAndSavesThePlayAndRequestsItsCombatScene()
    {
        ToMainMenu();
        Run("tap MapButton", "wait 2", "tap Level1", "tap FightButton");
        // The tap on Fight at once sets the requested scene to combat and the current level to 1.
        Assert.Equal(BAScense.ScenseType.stCombat, BAScense.CURRENT);
        Assert.Equal(1, BMap.Instance.CurrentLeve);

        Run("wait 1.2");
        // After 1.2 s the save holds a play count of 1 for level 1.
        Assert.Equal(1, Saved().Map.CustomPlayeCount.Single(c => c.LevelID == 1).CurrentCount);
    }

    [Fact]
    public void AtTheDailyCapTheCapTipShowsAndNothingStarts()
    {
        ToMainMenu();
        // Level 1's count is set straight to 5 in memory, which is the daily limit shown earlier
        // as "5 / 5".
        BBase.MY.MyMap.GetPlayCountInfo(1).CurrentCount = 5;
        Run("tap MapButton", "wait 2", "tap Level1", "tap FightButton");
        Assert.Contains("TipText \"今日战斗已达到上限\"", Screen());
        Assert.Equal(BAScense.ScenseType.stMain, BAScense.CURRENT);
        // At the cap the tap shows only the tip: the scene stays main and the count is not raised.
        Assert.Equal(5, BBase.MY.MyMap.GetPlayCountInfo(1).CurrentCount);
    }

    [Fact]
    public void SweepingAClearedLevelSpendsATicketForItsDropsAndWithoutATicketAsksToBuyOne()
    {
        ToMainMenuWith(s =>
        {
            s.Map.Levels = new[] { Cleared(1), new BSaving.SFLevelInfo { ID = 2 } };
            // This adds one ticket (item 106) to the first-run bag.
            s.Bag.Add(new BItemSavingData { ID = 106, Count = 1 });
        });
        Run("tap MapButton", "wait 2", "tap Level1", "tap MopupButton", "tap MopupYesButton");
        Assert.Contains("TipText \"扫荡成功，按“确认”领取奖励\"", Screen());
        Run("tap TipConfirmButton", "wait 1.2");
        BSaving.PlayerInfo saved = Saved();
        // The sweep uses up the only ticket, so no item 106 entry is left, and coins go from 5000
        // to 5120.
        Assert.DoesNotContain(saved.Bag, i => i.ID == 106);
        Assert.Equal(5120, saved.Bag.Single(i => i.ID == 100).Count);
        Assert.Equal(6, saved.Bag.Single(i => i.ID == 103).Count);

        // With no ticket left, a second sweep opens the buy-ticket window instead.
        Run("tap MopupButton", "tap MopupYesButton");
        Assert.Contains("LackMopupTicketMod", Screen());
    }

    [Fact]
    public void ALevelWithoutAllThreeStarsCannotBeSwept()
    {
        ToMainMenuWith(s =>
        {
            BSaving.SFLevelInfo two = Cleared(1);
            two.Perfect = false;
            s.Map.Levels = new[] { two, new BSaving.SFLevelInfo { ID = 2 } };
            s.Bag.Add(new BItemSavingData { ID = 106, Count = 1 });
        });
        Run("tap MapButton", "wait 2", "tap Level1", "tap MopupButton");
        string screen = Screen();
        Assert.Contains("TipText \"该关卡成就未完全，不可进行扫荡\"", screen);
        Assert.DoesNotContain("ConfirmMopupMod", screen);
        // A refused sweep leaves the ticket unspent.
        Assert.Equal(1, BBase.MY.GetItemCount(106));
    }

    [Fact]
    public void AnUnlockedBonusLevelIsEnteredThroughTheConfirmDialog()
    {
        // Setting BonusExp to 100 enables the bonus button, which is disabled in the default save.
        ToMainMenuWith(s => s.Map.BonusExp = 100);
        Run("tap MapButton", "wait 2", "tap BonusLevelButton");
        Assert.Contains("ConfirmBonusMod", Screen());
        Run("tap BonusYesButton");
        Assert.Equal(BAScense.ScenseType.stBonusLevel, BAScense.CURRENT);
        // The bonus level runs under level id 30001 in its own scene type.
        Assert.Equal(30001, BMap.Instance.CurrentLeve);
    }
}
