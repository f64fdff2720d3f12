/*
 * Opens the territory window from a first-run save edited per test, then reads each zone's subtree
 * of the screen text to see which of five action buttons are enabled. The helpers build save
 * entries: finished levels that unlock the feature, owned maps with a level, and idle missions
 * begun a set number of seconds ago. Challenges run in the hang-up scene and return through
 * EndChallenge. Missions and speed-ups are checked against the fuel and diamond counts, the saved
 * mission list, and the notification ids scheduled for them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Territories (BUILigeanceWindow): their states, the challenge that unlocks or upgrades one, idle missions (start,
// speed up, collect).
public class TerritoryTests : GameTest
{
    static BSaving.SFLevelInfo[] Levels(int count)
    {
        // Levels 1 to count − 1 are finished with 3 stars, and the last has state 0 and no stars;
        // Levels(2), for example, finishes level 1 only.
        return Enumerable.Range(1, count).Select(id => new BSaving.SFLevelInfo { ID = id, Star = id < count ? 3 : 0, LevelState = id < count ? (int)EMyLevelState.lsFinish : 0 }).ToArray();
    }
    static BUnlockOutlineMap Map(int id, int level) { return new BUnlockOutlineMap { MapID = id, MapLevel = level }; }
    /// <summary>A mission on map id level 1 begun that many seconds ago (a 10 min mission on map 1, 15 min on map 2).</summary>
    static BOutlineFightSaveData Mission(int id, int secondsAgo)
    {
        // LeftTime is always 600 here, even for map 2; the BeginTime string uses the current
        // culture's DateTime format.
        return new BOutlineFightSaveData { MapID = id, MapLevel = 1, BeginTime = DateTime.UtcNow.AddSeconds(-secondsAgo).ToString(), LeftTime = 600 };
    }

    /// <summary>Starts with the first-run save as edited, goes to the main menu and taps the territory button.</summary>
    string OpenTerritories(Action<BSaving.PlayerInfo> edit)
    {
        // A null edit leaves the first-run save unchanged.
        ToMainMenuWith(save => edit?.Invoke(save));
        Run("tap TerritoryButton", "wait 1");
        return Screen();
    }

    /// <summary>
    /// Sums every bag stack with that id and gives 0 when there are none.
    /// </summary>
    static int Count(BSaving.PlayerInfo save, int item) { return save.Bag.Where(i => i.ID == item).Sum(i => i.Count); }

    /// <summary>The lines of one zone element on the screen.</summary>
    static string Zone(string screen, int id)
    {
        string[] lines = screen.Split('\n');
        // The trailing space keeps "Zone1" from matching "Zone10".
        int start = Array.FindIndex(lines, l => l.TrimStart().StartsWith("Zone" + id + " "));
        Assert.True(start >= 0, "Zone" + id + " not on screen");
        int indent = lines[start].Length - lines[start].TrimStart().Length;
        // The zone's own line plus every following line indented deeper than it, stopping at the
        // first line at the same or a shallower indent; that is the zone's subtree.
        return string.Join("\n", lines.Skip(start).TakeWhile((l, i) => i == 0 || l.Length - l.TrimStart().Length > indent));
    }
    static string[] Buttons(string zone)
    {
        // Only an exact "[button]" counts, so disabled buttons, shown as "[button: not
        // interactable]", are left out. The result keeps this fixed order.
        return new[] { "UnlockBtn", "UpgradeBtn", "OnhookBtn", "SpeedupBtn", "CollectionBtn" }.Where(b => zone.Contains(b + " [button]")).ToArray();
    }

    [Fact]
    public void EachTerritoryShowsItsStateFromTheSaveOnceTheScreenIsUnlocked()
    {
        // With no level finished, the window shows the not-yet-open tip and no zones.
        string screen = OpenTerritories(null);
        Assert.Contains("ContentTx \"功能尚未开放\"", screen);
        Assert.DoesNotContain("ZoneContentMod", screen);

        screen = OpenTerritories(s => s.Map.Levels = Levels(2));
        Assert.Equal(new[] { "UnlockBtn" }, Buttons(Zone(screen, 1)));
        Assert.Empty(Buttons(Zone(screen, 2)));
        Run("tap Zone2");
        Assert.Contains("ContentTx \"该区域解锁需完成第4关\"", Screen());

        // Map 2's countdown follows its 15-minute length rather than the saved LeftTime of 600:
        // 900 − 30 = 870 s, which reads 0:14: followed by the seconds.
        screen = OpenTerritories(s => { s.OutLineMapMsg.AddRange(new[] { Map(1, 1), Map(2, 1) }); s.OutLineFigitMsg.Add(Mission(2, 30)); });
        Assert.Equal(new[] { "OnhookBtn" }, Buttons(Zone(screen, 1)));
        Assert.Equal(new[] { "SpeedupBtn" }, Buttons(Zone(screen, 2)));
        Assert.Contains("ZoneLevelTx \"Lv.1\"", Zone(screen, 1));
        Assert.Contains("CountDownTx \"0:14:", Zone(screen, 2));

        // BeginTime "Done" is not a date, and with LeftTime 0 the mission is shown as finished and
        // ready to collect.
        screen = OpenTerritories(s => { s.OutLineMapMsg.Add(Map(1, 1)); s.OutLineFigitMsg.Add(new BOutlineFightSaveData { MapID = 1, MapLevel = 1, BeginTime = "Done", LeftTime = 0 }); });
        Assert.Equal(new[] { "CollectionBtn" }, Buttons(Zone(screen, 1)));
        Assert.Contains("CompleteGo \"完成\"", Zone(screen, 1));
    }

    /// <summary>Ends the challenge in the hang-up scene: a loss by quitting from the pause menu; a win as the scene
    /// ends one (BGLevel records it, then back to the main scene with the territories open), played in full in
    /// ModeTests.</summary>
    void EndChallenge(bool won)
    {
        Run("wait 4", "tap GOButton", "wait 3");
        if (!won)
        {
            Run("tap PauseButton", "tap QuitButton", "wait 3");
            return;
        }
        // The success state and default window are set before the main scene loads, which is what
        // makes it open on the territories with the success prompt.
        BBase.MY.MyOutLineCtrl.ChallengeUnlockState = OutlineFightMapUnlockState.omsSuccess;
        BBase.MY.DefaultWindow = EDTWindowType.EDT_MS_Ligeance;
        BAScense.Load(BAScense.ScenseType.stMain);
        Run("wait 2");
    }

    [Fact]
    public void AWonChallengeUnlocksTheTerritoryAndSavesIt()
    {
        OpenTerritories(s => s.Map.Levels = Levels(2));
        Run("tap Zone1/UnlockBtn");
        Assert.Contains("DescriptionTx \"要解锁地图1 需要先试炼挑战，是否接受挑战\"", Screen());
        Run("tap ChallengeConfirmButton");
        Assert.Equal(BAScense.ScenseType.stHangUpLevel, BAScense.CURRENT);
        // Unlocking map 1 runs level 10001; the upgrade to level 2 in the next test runs 10002.
        Assert.Equal(10001, BMap.Instance.CurrentLeve);

        EndChallenge(true);
        Assert.Contains("DescriptionTx \"挑战成功，开启新领地\"", Screen());
        // The extra wait gives the window time to refresh before the zone is read.
        Run("tap CompleteConfirmButton", "wait 1.2");
        Assert.Equal(new[] { "OnhookBtn" }, Buttons(Zone(Screen(), 1)));
        // Confirming the prompt resets the challenge state, so the next visit does not show it
        // again.
        Assert.Equal(OutlineFightMapUnlockState.omsNone, BBase.MY.MyOutLineCtrl.ChallengeUnlockState);
        BUnlockOutlineMap map = Saved().OutLineMapMsg.Single();
        Assert.Equal((1, 1), (map.MapID, map.MapLevel));
    }

    [Fact]
    public void AnUpgradeChallengeKeepsTheLevelWhenLostAndRaisesItWhenWon()
    {
        // Four levels finished past map 1's unlock also allow its upgrade, while the map stays at
        // level 1.
        string screen = OpenTerritories(s => { s.Map.Levels = Levels(4); s.OutLineMapMsg.Add(Map(1, 1)); });
        Assert.Equal(new[] { "UpgradeBtn", "OnhookBtn" }, Buttons(Zone(screen, 1)));
        Run("tap Zone1/UpgradeBtn", "tap ChallengeConfirmButton");
        Assert.Equal(10002, BMap.Instance.CurrentLeve);
        EndChallenge(false);
        screen = Screen();
        Assert.Contains("DescriptionTx \"挑战失败，去强化一下吧\"", screen);
        Assert.Contains("ZoneLevelTx \"Lv.1\"", Zone(screen, 1));

        Run("tap TipConfirmButton", "tap Zone1/UpgradeBtn", "tap ChallengeConfirmButton");
        EndChallenge(true);
        Run("tap CompleteConfirmButton", "wait 1.2");
        Assert.Contains("ZoneLevelTx \"Lv.2\"", Zone(Screen(), 1));
        Assert.Equal(2, Saved().OutLineMapMsg.Single().MapLevel);
    }

    [Fact]
    public void StartingMissionsSpendsFuelStartsTheirTimersAndSchedulesTheirNotifications()
    {
        // Ids 1001 and 1002 are the ones the two map missions schedule, so old entries are removed
        // first.
        LocalNotification.Notifications.Remove(1001);
        LocalNotification.Notifications.Remove(1002);
        OpenTerritories(s => s.OutLineMapMsg.AddRange(new[] { Map(1, 1), Map(2, 1) }));
        Run("tap Zone1/OnhookBtn");
        Assert.Contains("DescriptionTx \"地图 1 本次挂机要消耗燃料5个, 需要时间0:10:0 是否确认\"", Screen());
        Run("tap OnhookConfirmButton", "tap Zone2/OnhookBtn", "tap OnhookConfirmButton", "wait 1.2");

        string screen = Screen();
        Assert.Equal(new[] { "SpeedupBtn" }, Buttons(Zone(screen, 1)));
        Assert.Equal(new[] { "SpeedupBtn" }, Buttons(Zone(screen, 2)));
        // Either the full 0:10:0 or a value from 0:9:50 to 0:9:59 is accepted, since a few seconds
        // may pass before the screen is read.
        Assert.Matches("CountDownTx \"0:(10:0|9:5\\d)\"", Zone(screen, 1));
        BSaving.PlayerInfo saved = Saved();
        // Both missions cost 5 fuel: 50 − 5 − 5 = 40.
        Assert.Equal(40, Count(saved, 102));
        Assert.Equal(new[] { 1, 2 }, saved.OutLineFigitMsg.Select(m => m.MapID).ToArray());
        Assert.InRange(saved.OutLineFigitMsg[0].LeftTime, 590, 600);   // the timers run on the real clock
        Assert.InRange(saved.OutLineFigitMsg[1].LeftTime, 890, 900);
        Assert.Equal(600, LocalNotification.Notifications[1001].Delay);
        Assert.Equal(900, LocalNotification.Notifications[1002].Delay);
    }

    [Fact]
    public void SpeedingUpAMissionCostsItsRemainingWholeMinutesInDiamondsAndFinishesIt()
    {
        // Begun 150 s into a 600 s mission, so 450 s are left: 7.5 minutes, and 7 whole minutes
        // gives 7 diamonds.
        OpenTerritories(s => { s.OutLineMapMsg.Add(Map(1, 1)); s.OutLineFigitMsg.Add(Mission(1, 150)); });
        Run("tap Zone1/SpeedupBtn");
        Assert.Contains("DescriptionTx \"确认消耗7钻石来加速\"", Screen());
        Run("tap SpeedUpConfirmButton", "wait 1.2");
        Assert.Equal(new[] { "CollectionBtn" }, Buttons(Zone(Screen(), 1)));
        BSaving.PlayerInfo saved = Saved();
        // 100 − 7 = 93.
        Assert.Equal(93, Count(saved, 101));
        Assert.Equal(0, saved.OutLineFigitMsg.Single().LeftTime);
    }

    [Fact]
    public void CollectingAFinishedMissionGrantsAndSavesItsGift()
    {
        // Begun 3600 s ago, well past the 600 s length, so the mission is already finished when
        // the window opens.
        string screen = OpenTerritories(s => { s.OutLineMapMsg.Add(Map(1, 1)); s.OutLineFigitMsg.Add(Mission(1, 3600)); });
        Assert.Equal(new[] { "CollectionBtn" }, Buttons(Zone(screen, 1)));
        Run("tap Zone1/CollectionBtn", "wait 1.2");
        screen = Screen();
        Assert.Contains("Count \"x300\"", screen);
        Assert.Contains("Count \"x1\"", screen);
        Assert.Equal(new[] { "OnhookBtn" }, Buttons(Zone(screen, 1)));
        BSaving.PlayerInfo saved = Saved();
        // The x300 and x1 rewards give 5000 + 300 coins and 5 + 1 of item 103.
        Assert.Equal((5300, 6), (Count(saved, 100), Count(saved, 103)));
        Assert.Empty(saved.OutLineFigitMsg);
    }

    [Fact]
    public void MissionsAndSpeedUpsAreRefusedWithoutEnoughFuelOrDiamonds()
    {
        OpenTerritories(s =>
        {
            s.OutLineMapMsg.AddRange(new[] { Map(1, 1), Map(2, 1) });
            s.OutLineFigitMsg.Add(Mission(1, 150));
            // 6 diamonds is one short of the 7 the speed-up costs, and 4 fuel is one short of the
            // 5 a mission costs.
            s.Bag.Single(i => i.ID == 101).Count = 6;
            s.Bag.Single(i => i.ID == 102).Count = 4;
        });
        Run("tap Zone2/OnhookBtn", "tap OnhookConfirmButton");
        Assert.Contains("DescriptionTx \"燃料不够不能挂机\"", Screen());
        Run("tap TipConfirmButton", "tap Zone1/SpeedupBtn", "tap SpeedUpConfirmButton", "wait 1.2");
        string screen = Screen();
        Assert.Contains("DescriptionTx \"钱不够\"", screen);
        Assert.Equal(new[] { "SpeedupBtn" }, Buttons(Zone(screen, 1)));
        Assert.Equal(new[] { "OnhookBtn" }, Buttons(Zone(screen, 2)));
        BSaving.PlayerInfo saved = Saved();
        // Both refusals leave the saved diamonds and fuel unchanged, and the running mission keeps
        // its time.
        Assert.Equal((6, 4), (Count(saved, 101), Count(saved, 102)));
        Assert.True(saved.OutLineFigitMsg.Single().LeftTime > 0);
    }
}
