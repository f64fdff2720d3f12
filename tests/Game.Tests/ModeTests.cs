using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The other combat modes, each from its entry screen to its result: the endless tower, the killing battle, the eat
// (star) level, the territory (hang-up) challenge and the bonus level.
public class ModeTests : GameTest
{
    const string Plane = "Plane01(Clone)";

    /// <summary>Lets the game run (at most a couple of minutes of game time) until the condition holds.</summary>
    void WaitUntil(Func<bool> done, string what)
    {
        for (int i = 0; i < 120 && !done(); i++) Run("wait 1");
        Assert.True(done(), what + "\n" + Screen());
    }

    /// <summary>On the ready screen of a combat scene: GO, and the plane flies in.</summary>
    void Go()
    {
        Run("wait 4");
        Assert.Contains("GOButton [button]", Screen());
        Run("tap GOButton", "wait 2");
    }

    /// <summary>Moves the plane off the enemies' lane, lets them kill it and gives up the (paid) revival.</summary>
    void Lose()
    {
        Run("drag " + Plane + " 320 0");
        WaitFor("CancelButton [button]");
        Run("tap CancelButton");
    }

    static int Count(BSaving.PlayerInfo save, int item) { return save.Bag.Where(i => i.ID == item).Sum(i => i.Count); }

    [Fact]
    public void TheTowerSpendsFuelClimbsFloorAfterFloorAndSettlesTheRunWhenLost()
    {
        ToMainMenu();
        Run("tap TowerButton", "wait 1", "tap GoButton");
        Assert.Equal(BAScense.ScenseType.stUnlimitedLevel, BAScense.CURRENT);
        Assert.Equal((40, 1), (BBase.MY.GetItemCount(102), BBase.MY.CurTowerFightUsedCount));
        Go();
        BGCenter center = BGCenter.CENTER;
        WaitUntil(() => BGLevel.NOWLEVEL == 2, "the second tower level");
        Assert.Same(center, BGCenter.CENTER);
        Run("wait 2");
        Assert.Matches("FloorText \"无尽挑战：第[5-9]层\"", Screen());

        Lose();
        string screen = WaitFor("Mod_SettleUnlimited(Clone)");
        int floor = int.Parse(System.Text.RegularExpressions.Regex.Match(screen, "本次成绩： (\\d+) 层").Groups[1].Value);
        Assert.InRange(floor, 5, 9);
        Assert.Contains("BestFloor \"最好成绩： " + floor + " 层\"", screen);
        Assert.Contains("Count \"50\"", screen); // the first level's drop
        foreach (string b in new[] { "ChallengeButton", "RestartButton", "ReturnButton" }) Assert.Contains(b + " [button]", screen);
        Assert.Equal(floor, Saved().Map.HighestUnlimitFloor);

        // Retry: the same floors again in the same scene, whose enemies fight again.
        Assert.Contains("From \"从5层挑战\"", screen);
        Run("tap ChallengeButton", "wait 2");
        Assert.Same(center, BGCenter.CENTER);
        Assert.Matches("FloorText \"无尽挑战：第[5-9]层\"", Screen());
        Lose();
        int restart = int.Parse(System.Text.RegularExpressions.Regex.Match(WaitFor("Mod_SettleUnlimited(Clone)"), "从(\\d+)层挑战").Groups[1].Value);
        // Restart: from that restart floor on the tower's own first level, whatever map level was picked last.
        BMap.Instance.CurrentLeve = 12;
        Run("tap RestartButton", "wait 2");
        Assert.Equal((BGState.gsLeveling, 15, 3), (center.State, BBase.MY.GetItemCount(102), BBase.MY.CurTowerFightUsedCount));
        Assert.InRange(int.Parse(System.Text.RegularExpressions.Regex.Match(Screen(), "FloorText \"无尽挑战：第(\\d+)层").Groups[1].Value), restart, restart + 4);
        Lose();
        WaitFor("Mod_SettleUnlimited(Clone)");

        Run("tap ReturnButton", "wait 3", "tap TowerButton", "wait 1", "tap ReceivingBtn#1", "wait 1");
        screen = Screen();
        Assert.Equal(5500, BBase.MY.GetItemCount(100));
        string firstRow = screen.Substring(screen.IndexOf("UnlimitedLevelItem"), screen.IndexOf("完成2层") - screen.IndexOf("UnlimitedLevelItem"));
        Assert.Contains("已领取", firstRow);
        Assert.DoesNotContain("ReceivingBtn", firstRow); // claimed once: its button is gone
        Assert.Equal(UnlimitedRewardState.rsFinished, BBase.MY.GetUnlimitedRewardState(1));
    }

    [Fact]
    public void TheTowerRestartedPastItsFifthLevelBuildsTheSavedLevel()
    {
        ToMainMenuWith(s => { s.Map.FirstPlayUnlimitLevel = true; s.Map.NewUnlimitLevel = 12; s.Map.NowUnlimitLevel = 7; });
        Run("tap TowerButton", "wait 1", "tap RestartButton");
        Go();
        Assert.Equal(7, BGLevel.NOWLEVEL);      // levels past the fifth are drawn from the tower's nine
        Assert.NotNull(BGCenter.LEVEL);
    }

    [Fact]
    public void TheKillingBattleFromTheModesScreenEndsWithItsDropsAndKills()
    {
        ToMainMenu();
        Run("tap ModeButton", "wait 2", "tap EnterButton#2", "wait 1");
        Assert.Equal(BAScense.ScenseType.stKillingBattle, BAScense.CURRENT);
        Go();
        Assert.Equal(GameModeType.gmtKillingBattle, BGCenter.CENTER.GModeState);
        WaitUntil(() => BGCenter.LEVEL.LevelRecorder.KillingEnemyCount >= 2, "kills");

        Lose();
        string screen = WaitFor("Mod_KillingFail(Clone)");
        Assert.Matches("HighLightItem\\s+Icon\\s+Count \"\\d+\"", screen);
        Assert.Contains("ReturnButton [button]", screen);
        Assert.True(BBase.MY.MyStatistic.KillingEnemyCount >= 2);

        // Retry: the killing battle's own level again, whatever map level was picked last.
        BMap.Instance.CurrentLeve = 12;
        Run("tap RestartButton", "wait 2");
        Assert.Equal(BGState.gsLeveling, BGCenter.CENTER.State);
    }

    [Fact]
    public void TheStarLevelLoadsTheEatSceneWhereThePlaneCatchesTheLootWithoutShooting()
    {
        ToMainMenuWith(s =>
        {
            s.Map.Levels = Enumerable.Range(1, 6).Select(id => new BSaving.SFLevelInfo { ID = id, Star = id < 6 ? 1 : 0, LevelState = id < 6 ? (int)EMyLevelState.lsFinish : 0 }).ToArray();
            s.Map.StarLevels = new[] { new BSaving.SFLevelInfo { ID = 20001 } };
        });
        Run("tap MapButton", "wait 2", "tap StarLevel1", "tap FightButton");
        Assert.Equal(BAScense.ScenseType.stEatLevel, BAScense.CURRENT);
        Go();
        Assert.Equal(GameModeType.gmtEatLevel, BGCenter.CENTER.GModeState);
        WaitUntil(() => BGCenter.LEVEL.LevelRecorder.StarCount >= 2, "stars caught");
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<BBullet>(), b => b.gameObject.activeInHierarchy); // the ships carry no guns

        string screen = WaitFor("ContinueButton [button]");
        Assert.Contains("LevelName \"秘密关卡\"", screen);
        Assert.Contains("Count \"10\"", screen);
        Assert.Equal(110, Count(Saved(), 101)); // its first-clear diamonds
        Assert.Equal((int)EMyLevelState.lsFinish, Saved().Map.StarLevels[0].LevelState); // a replay gets the repeat drop
    }

    [Fact]
    public void ATerritoryChallengeLostReturnsFailedAndWonUnlocksTheTerritory()
    {
        ToMainMenuWith(s => s.Map.Levels = new[] { new BSaving.SFLevelInfo { ID = 1, Star = 3, LevelState = (int)EMyLevelState.lsFinish }, new BSaving.SFLevelInfo { ID = 2 } });
        Run("tap TerritoryButton", "wait 1", "tap Zone1/UnlockBtn", "tap ChallengeConfirmButton");
        Assert.Equal(BAScense.ScenseType.stHangUpLevel, BAScense.CURRENT);
        Go();
        Assert.Equal(GameModeType.gmtHangUpLevel, BGCenter.CENTER.GModeState);
        Lose();
        WaitFor("Mod_Fail(Clone)");
        Run("tap ReturnButton", "wait 3");
        Assert.Contains("DescriptionTx \"挑战失败，去强化一下吧\"", Screen());
        Assert.Empty(Saved().OutLineMapMsg);

        Run("tap TipConfirmButton", "tap Zone1/UnlockBtn", "tap ChallengeConfirmButton");
        Go();
        WaitFor("DescriptionTx \"挑战成功，开启新领地\"");
        Run("tap CompleteConfirmButton", "wait 1.2");
        Assert.Contains("OnhookBtn [button]", Screen());
        BUnlockOutlineMap map = Saved().OutLineMapMsg.Single();
        Assert.Equal((1, 1), (map.MapID, map.MapLevel));
    }

    [Fact]
    public void TheBonusLevelWonRaisesTheBonusProgressGrantsItsDropsAndReturnsToTheMap()
    {
        ToMainMenuWith(s => s.Map.BonusExp = 100);
        Run("tap MapButton", "wait 2", "tap BonusLevelButton", "tap BonusYesButton");
        Assert.Equal(BAScense.ScenseType.stBonusLevel, BAScense.CURRENT);
        Go();
        Assert.Equal(GameModeType.gmtBonusLevel, BGCenter.CENTER.GModeState);
        WaitUntil(() => BAScense.CURRENT == BAScense.ScenseType.stMain, "back to the main scene");
        Run("wait 3");
        Assert.Contains("Mod_Map(Clone)", Screen());
        BSaving.PlayerInfo saved = Saved();
        Assert.Equal(1, saved.Map.BonusLevel);
        Assert.True(Count(saved, 100) >= 6000);
        Assert.Equal(1, Count(saved, 104));
    }
}
