/*
 * Drives the hangar with GamePlayer commands from a save edited before the game starts, then
 * checks the screen text dump, the live player in BBase.MY and the saved data. ToHangarWith merges
 * extra items into the first-run bag and opens the hangar. SavedPlane and SavedCount read the
 * resulting save. UnlockPilot2 is a shared tap route used by two tests. Costs are checked as
 * differences: item 100 starts at 5000, so a 2000 unlock leaves 3000.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The hangar (BUIHangarWindow): browsing planes, the fighter to fly, unlocking planes and pilots, enhancing and
// breaking through, and the paid paths that answer unpaid.
public class HangarTests : GameTest
{
    /// <summary>Adds items to the first-run save before the game starts, then opens the hangar from the main menu.</summary>
    void ToHangarWith(params (int id, int count)[] items)
    {
        ToMainMenuWith(save =>
        {
            foreach (var i in items)
            {
                // An existing bag entry is topped up, otherwise a new one is added, so passing the
                // same id twice adds both counts.
                BItemSavingData had = save.Bag.FirstOrDefault(b => b.ID == i.id);
                if (had != null) had.Count += i.count;
                else save.Bag.Add(new BItemSavingData { ID = i.id, Count = i.count });
            }
        });
        Run("tap HangarButton", "wait 2");
    }

    /// <summary>
    /// A family member with no Planes array counts as none. FirstOrDefault yields null for a plane
    /// not owned, which the tests assert with Assert.Null.
    /// </summary>
    static BSaving.SFPlaneInfo SavedPlane(int id) { return Saved().Family.SelectMany(r => r.Planes ?? new BSaving.SFPlaneInfo[0]).FirstOrDefault(p => p.ID == id); }
    /// <summary>
    /// Sums every bag entry with that ID and gives 0 when there is none.
    /// </summary>
    static int SavedCount(int item) { return Saved().Bag.Where(b => b.ID == item).Sum(b => b.Count); }

    /// <summary>Pilot 2 (owner of plane 3) unlocked with chips from plane 3's unlock prompt.</summary>
    void UnlockPilot2()
    {
        // From plane 3's unlock prompt, the message box confirm leads to the pilot unlock, which
        // is paid with ConfirmPay; the route ends back on the plane tab.
        Run("tap ArrowRight", "wait 1", "tap UnlockBtn", "wait 1", "tap Mod_MessageBox_Title(Clone)/ConfirmBtn", "wait 1",
            "tap UnlockRoleBtn", "wait 1", "tap ConfirmPay/ConfirmBtn", "wait 2", "tap PlaneTab", "wait 1");
    }

    [Fact]
    public void TheArrowsBrowseThePlanesWithTheirStatsAndCosts()
    {
        ToHangarWith();
        string screen = Screen();
        Assert.Contains("PlaneName \"雷鸟\"", screen);
        Assert.Contains("CombatPoint \"1800\"", screen);
        Assert.Contains("Count \"5000 / 200\"", screen);
        Assert.Contains("GoFightFlag \"Flying\"", screen);

        Run("tap ArrowLeft", "wait 1");
        screen = Screen();
        Assert.Contains("PlaneName \"猎鹰\"", screen);
        Assert.Contains("UnlockCost \"2000\"", screen);
        Assert.Contains("Rarity_B \"B\"", screen);
        Assert.Contains("Locked \"Locked\"", screen);
        Assert.DoesNotContain("Count \"5000 / 200\"", screen);

        Run("tap ArrowRight", "wait 1", "tap ArrowRight", "wait 1");
        Assert.Contains("PlaneName \"天罡\"", Screen());
    }

    [Fact]
    public void GoFightMakesTheShownPlaneTheFighterAndSavesIt()
    {
        ToHangarWith();
        // Plane 2 is unlocked first, because only an owned plane offers GoFightBtn.
        Run("tap ArrowLeft", "wait 1", "tap UnlockBtn", "tap ConfirmPay/ConfirmBtn", "wait 1", "tap GoFightBtn", "wait 2");
        Assert.Contains("GoFightFlag \"Flying\"", Screen());
        Assert.Equal(2, BBase.MY.NowMyRole.NowFighter.PlaneID);
        Assert.Equal(2, Saved().CurrentPlane);
    }

    [Fact]
    public void UnlockingAPlaneSpendsItsItemsAndOwnsIt()
    {
        ToHangarWith();
        Run("tap ArrowLeft", "wait 1", "tap UnlockBtn");
        Assert.Contains("Desc \"飞机解锁所需花费\"", Screen());
        Run("tap ConfirmPay/ConfirmBtn", "wait 2");
        string screen = Screen();
        // Item 100 falls from 5000 by the 2000 unlock cost to 3000, and all of item 103 is spent.
        Assert.Contains("Coin \"3000\"", screen);
        Assert.Contains("GoFightBtn [button]", screen);
        Assert.NotNull(SavedPlane(2));
        Assert.Equal(3000, SavedCount(100));
        Assert.Equal(0, SavedCount(103));
    }

    [Fact]
    public void ShortagesOfferTheStoreThatSellsWhatIsMissing()
    {
        ToHangarWith();
        // One attack enhance first uses up part of item 103, so the unlock falls short: it asks
        // for an exchange and plane 2 stays unowned.
        Run("tap AttRow/EnhanceBtn", "wait 1", "tap ArrowLeft", "wait 1", "tap UnlockBtn", "tap ConfirmPay/ConfirmBtn", "wait 1");
        Assert.Contains("ContentTx \"当前宝石不足，是否用钻石兑换？\"", Screen());
        Assert.Null(BBase.MY.GetMyFighter(2));
        Run("tap Mod_MessageBox_Title(Clone)/ConfirmBtn", "wait 2");
        Assert.Contains("Mod_Store(Clone)", Screen());
    }

    [Fact]
    public void PaidUnlockAndUltraEnhanceRunThePayPathAndGrantNothingUnpaid()
    {
        ToHangarWith((108, 20));
        Run("tap UltraEnhanceBtn");
        Assert.Contains("Desc \"飞机究极强化所需花费人民币30元\"", Screen());
        Run("tap ConfirmPay/ConfirmBtn", "wait 3");
        // A non-empty OrderID on the buyer shows the pay path started for the ultra enhance.
        Assert.False(string.IsNullOrEmpty(Object.FindObjectOfType<BKAStoreBuyer>().OrderID));

        UnlockPilot2();
        Run("tap UnlockBtn");
        Assert.Contains("Desc \"飞机解锁所需花费人民币6元\"", Screen());
        // Sixteen seconds let both purchases run, leaving two buyers with order ids. Nothing is
        // granted: plane 3 stays unowned and plane 1's attack level stays at 1.
        Run("tap ConfirmPay/ConfirmBtn", "wait 16");
        Assert.Equal(2, Object.FindObjectsOfType<BKAStoreBuyer>().Count(b => !string.IsNullOrEmpty(b.OrderID)));
        Assert.Null(BBase.MY.GetMyFighter(3));
        Assert.Equal(1, BBase.MY.GetMyFighter(1).LV_ATT);
        Assert.Null(SavedPlane(3));
    }

    [Fact]
    public void EnhancingRaisesALevelPerStepUpToTheStageCap()
    {
        ToHangarWith();
        // Two attack steps, one HP step and one crit step give levels (3,2,2) for 1000 of item 100
        // (5000 to 4000). Attack at 3 reaches the stage cap, so its row shows MAX and loses its
        // button.
        Run("tap AttRow/EnhanceBtn", "wait 1", "tap AttRow/EnhanceBtn", "wait 1", "tap HpRow/EnhanceBtn", "wait 1", "tap CrtRow/EnhanceBtn", "wait 2");
        string screen = Screen();
        Assert.Contains("Coin \"4000\"", screen);
        Assert.Contains("Max \"MAX\"", screen);
        Assert.Null(Player.GamePlayer.Find("AttRow/EnhanceBtn"));
        BSaving.SFPlaneInfo plane = SavedPlane(1);
        Assert.Equal((3, 2, 2), (plane.LV_ATT, plane.LV_HP, plane.LV_CRT));
        Assert.Equal(0, SavedCount(103));

        // The next HP step lacks item 103, which is shown as the exchange prompt, and the level
        // stays 2.
        Run("tap HpRow/EnhanceBtn", "wait 1");
        Assert.Contains("ContentTx \"当前宝石不足，是否用钻石兑换？\"", Screen());
        Assert.Equal(2, BBase.MY.GetMyFighter(1).LV_HP);
    }

    [Fact]
    public void BreakthroughWithAllThreeAtTheCapRaisesThemPastIt()
    {
        // The extra 103 and 105 items pay for two steps on each row; BreakBtn only appears once
        // all three rows are at the cap.
        ToHangarWith((103, 4), (105, 3));
        Assert.DoesNotContain("BreakBtn", Screen());
        foreach (string row in new[] { "AttRow", "HpRow", "CrtRow" })
            Run("tap " + row + "/EnhanceBtn", "wait 1", "tap " + row + "/EnhanceBtn", "wait 1");
        Run("tap BreakBtn");
        Assert.Contains("Desc \"飞机突破所需花费\"", Screen());
        Run("tap ConfirmPay/ConfirmBtn", "wait 2");
        string screen = Screen();
        // After the breakthrough all three levels are 4, all of item 105 is spent and item 100 is
        // down to 200.
        Assert.Contains("Coin \"200\"", screen);
        Assert.Contains("Level \"Lv.4\"", screen);
        Assert.Contains("Count \"200 / 800\"", screen);
        BSaving.SFPlaneInfo plane = SavedPlane(1);
        Assert.Equal((4, 4, 4), (plane.LV_ATT, plane.LV_HP, plane.LV_CRT));
        Assert.Equal(0, SavedCount(105));
    }

    [Fact]
    public void APilotUnlocksWithChipsAndLevelsUp()
    {
        ToHangarWith((108, 25));
        Run("tap ArrowRight", "wait 1", "tap RoleTab", "wait 1");
        // Before the unlock, the role tab shows 25 held against 20 needed.
        Assert.Contains("Chips \"25 / 20\"", Screen());   // not owned yet: chips held / needed to unlock
        Run("tap PlaneTab", "wait 1", "tap ArrowLeft", "wait 1");
        UnlockPilot2();
        Assert.Equal(3000, BBase.MY.GetItemCount(100));
        // The level-up takes item 100 from 3000 to 2500 and leaves no item 108.
        Run("tap RoleTab", "tap RoleEnhanceBtn", "wait 2");
        Assert.Contains("AttackAdd \"10%\"", Screen());
        Assert.Contains("\"0 / 10\"", Screen());        // chips held / needed for the next level
        BSaving.SFRoleInfo pilot = Saved().Family.First(r => r.ID == 2);
        Assert.Equal(2, pilot.Level);
        Assert.Equal(2500, SavedCount(100));
        Assert.Equal(0, SavedCount(108));
    }
}
