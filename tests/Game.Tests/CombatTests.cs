/*
 * Drives level 1 of the map through GameTest's typed commands and checks three paths: a win, a
 * loss, and the fight controls. ToTheFightOfLevelOne reaches the first round from a fresh boot,
 * and each test then reads two things, the screen text and the save through Saved(). The save
 * starts at 5000 coins (item 100), so that 500 spent leaves 4500 and a 250 reward makes 5250.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Combat (sc_combat): a normal level entered from the map and played to its result, won and lost.
public class CombatTests : GameTest
{
    /// <summary>Main menu, map, level 1, Fight, then GO on the ready screen: the plane flies in and the rounds begin.</summary>
    void ToTheFightOfLevelOne()
    {
        ToMainMenu();
        // Each tap must find its target, because Run fails the test on "nothing named", and the
        // waits give the scene load and the fly-in time to finish.
        Run("tap MapButton", "wait 2", "tap Level1", "tap FightButton", "wait 4");
        Assert.Contains("GOButton [button]", Screen());
        Run("tap GOButton", "wait 4");
    }

    [Fact]
    public void WinningLevelOneShowsTheSettlementAndSavesTheClear()
    {
        ToTheFightOfLevelOne();
        // A drag of 100 moves the plane by exactly 1 world unit in x, checked to 2 decimals.
        Transform plane = BGCenter.CurrentHero.transform;
        float x = plane.position.x;
        Run("drag Plane01(Clone) 100 0");
        Assert.Equal(x + 1f, plane.position.x, 2);
        // The plane goes back to its starting lane, where its shots hit the enemies and the level
        // can be won; the losing test instead drags it 320 away.
        Run("drag Plane01(Clone) -100 0");

        WaitFor("ContinueButton [button]");
        string screen = Run("wait 2", "screen"); // the last numbers finish rolling
        Assert.Contains("Mod_Settle(Clone)", screen);
        Assert.Contains("LevelName \"第 1 关\"", screen);
        Assert.Contains("Count \"250\"", screen); // the first clear's coins
        // int.Parse throws on an empty group, so a changed FinalScore layout fails here rather
        // than in the later asserts.
        int score = int.Parse(Regex.Match(screen, "FinalScore\\s+Label \"Final score\"\\s+Value \"(\\d+)\"").Groups[1].Value);
        Assert.True(score > 200);

        // Single requires exactly one record for level 1. The clear must set lsFinish, copy the
        // shown score as HiScore, add a record for level 2 and add the 250 coins (5000 + 250 =
        // 5250).
        BSaving.SFLevelInfo level1 = Saved().Map.Levels.Single(l => l.ID == 1);
        Assert.Equal((int)EMyLevelState.lsFinish, level1.LevelState);
        Assert.Equal(score, level1.HiScore);
        Assert.True(level1.Star >= 1);
        Assert.Contains(Saved().Map.Levels, l => l.ID == 2);
        Assert.True(Saved().Bag.Where(b => b.ID == 100).Sum(b => b.Count) >= 5250);

        Run("tap ContinueButton", "wait 3");
        Assert.Contains("Level2 [button]", Screen());
    }

    [Fact]
    public void LosingOffersAnUnpaidRevivalThenTheFailWindowRetriesTheLevel()
    {
        ToTheFightOfLevelOne();
        Run("drag Plane01(Clone) 320 0"); // off the enemies' lane: they live and shoot

        WaitFor("ReviveButton [button]");
        Assert.True(BGCenter.CENTER.PlayerDead);
        Run("tap ReviveButton", "wait 1"); // real money, never paid here
        // Tapping revive does not revive the player, because no payment happens.
        Assert.True(BGCenter.CENTER.PlayerDead);
        Run("tap CancelButton");

        string screen = WaitFor("Mod_Fail(Clone)");
        Assert.Contains("RestartButton [button]", screen);
        // The loss changes nothing in the save: level 1 stays lsNone and level 2 stays locked.
        Assert.Equal((int)EMyLevelState.lsNone, Saved().Map.Levels.Single(l => l.ID == 1).LevelState);
        Assert.DoesNotContain(Saved().Map.Levels, l => l.ID == 2);

        Run("tap RestartButton", "wait 3");
        Assert.Contains("Mod_Battle(Clone)", Screen());
        // Restart gives a fresh run: the player is alive again at full HP.
        Assert.False(BGCenter.CENTER.PlayerDead);
        Assert.Equal(BGCenter.CurrentHero.MaxHP, BGCenter.CurrentHero.NowHP);
    }

    [Fact]
    public void TheFightControlsMoveThePlaneFireSkillsPowerUpAndPause()
    {
        ToMainMenu();
        // The bomb is bought on the ready screen before GO, which raises the count shown to 2.
        Run("tap MapButton", "wait 2", "tap Level1", "tap FightButton", "wait 2", "tap BuyBombButton");
        Assert.Contains("BombCount \"X 2\"", Screen());
        Run("tap GOButton", "wait 2");
        Assert.Equal(4500, Saved().Bag.Where(b => b.ID == 100).Sum(b => b.Count)); // the charge cost 500 coins

        BUHero hero = BGCenter.CurrentHero;
        float x = hero.transform.position.x;
        Run("drag Plane01(Clone) -100 0");
        Assert.Equal(x - 1f, hero.transform.position.x, 2);

        // This gun under the attacker's GunCrt child runs only in the full-power state that "key
        // C" triggers.
        BCombater powerGun = hero.Attacker.transform.Find("GunCrt").GetComponentInChildren<BCombater>();
        Assert.False(powerGun.Runing);
        float att = hero.ATT;
        Run("key C"); // full energy at once
        Assert.True(hero.IsPowerMax && BGCenter.CENTER.GameCRT && powerGun.Runing);

        // Each skill button uses up one charge, so the bombs drop from 2 to 1 and the laser and
        // shield go from 1 to 0.
        string screen = Run("tap BombButton", "tap LaserButton", "tap ShieldButton", "screen");
        Assert.Matches("BombButton \\[button\\]\\s+Count \"X 1\"", screen);
        Assert.Matches("LaserButton \\[button\\]\\s+Count \"X 0\"", screen);
        Assert.Matches("ShieldButton \\[button\\]\\s+Count \"X 0\"", screen);
        Assert.NotNull(Object.FindObjectOfType<BombCtrl>());
        Assert.NotNull(hero.skillLaser.GetComponentInChildren<BGorge>());
        // While the shield is up, its circle is enabled and the body's collider is disabled.
        Assert.True(hero.skillShield.circle.enabled && !hero.Body.GetComponent<CircleCollider2D>().enabled);
        hero.NowEP = 0;                         // the power runs out while the laser is on: its bonus goes
        Assert.False(hero.IsPowerMax);
        Assert.Equal(att, hero.ATT, 3);

        Run("tap PauseButton");
        // Pausing sets the time scale to 0 and Resume sets it back to 1; Quit leaves the fight for
        // the main menu.
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("ResumeButton [button]", Screen());
        Run("tap ResumeButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("PauseMenu", Screen());
        Run("tap PauseButton", "tap QuitButton", "wait 2");
        Assert.Contains("MapButton [button]", Screen());
    }
}
