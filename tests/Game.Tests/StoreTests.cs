/*
 * Exercises each shop screen through taps and typed input, then checks both the live counts in
 * BBase.MY and the persisted save read through Saved(). Item ids follow the first-run bag: 100
 * coins (5000), 101 diamonds (100), 102 fuel (50) and 103, of which the player starts with 5.
 * Refused purchases are checked to leave the balances untouched, and accepted ones are checked to
 * have been saved. ToMainMenuWith edits the first-run save before starting, which sets the VIP
 * level or the diamond count for a test.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The store (DTStore), the coin and fuel exchanges (DLCoinStore, DLFuelStore), the diamond store (DTDiamStore) and
// the VIP screen (BUIVIPWindow).
public class StoreTests : GameTest
{
    static int Saved(int item)
    {
        // FirstOrDefault yields 0 when the saved bag holds no stack of that id.
        return Saved().Bag.Where(b => b.ID == item).Select(b => b.Count).FirstOrDefault();
    }

    /// <summary>
    /// Regex.Escape makes the parentheses in names like "StoreGood(Clone)" match literally; Matches
    /// counts occurrences that do not overlap.
    /// </summary>
    static int Count(string screen, string what) { return Regex.Matches(screen, Regex.Escape(what)).Count; }

    [Fact]
    public void BuyingGoodsWithCoinsChangesTheBagAndIsSaved()
    {
        ToMainMenu();
        Run("tap StoreButton", "wait 1", "tap CoinShopTab", "wait 1");
        Assert.Equal(6, Count(Screen(), "StoreGood(Clone)"));

        Run("tap StoreGood(Clone)#1", "wait 1", "type CountInput 2", "type CountInput 2x");
        Assert.Contains("Cost \"500 / 1\"", Screen());          // not a count: no total is priced
        Run("type CountInput 3");
        // 3 × 500 = 1500.
        Assert.Contains("Cost \"1500\"", Screen());
        Run("tap BuyConfirmButton", "wait 2");
        string screen = Screen();
        Assert.Contains("Description \"购买成功\"", screen);
        Assert.Contains("Coin \"3500\"", screen);
        // 5000 − 1500 = 3500 coins remain, and this is the saved value, not only the one on
        // screen.
        Assert.Equal(3500, Saved(100));
        // Five of item 103 at start plus the three bought gives 8.
        Assert.Equal(8, Saved(103));
    }

    /// <summary>
    /// The counts are chosen to exceed the balance: three of good 2 costs more than 5000 coins, and
    /// six of good 3 costs more than 100 diamonds.
    /// </summary>
    [Theory]
    [InlineData(2, "3", "当前金币不足，是否前往充值", "CoinStore")]
    [InlineData(3, "6", "当前钻石不足，是否前往充值", "Mod_DiamStore(Clone)")]
    public void TooLittleCurrencyOpensTheShortagePromptLeadingToItsStore(int good, string count, string prompt, string store)
    {
        ToMainMenu();
        Run("tap StoreButton", "wait 1", "tap StoreGood(Clone)#" + good, "wait 1", "type CountInput " + count, "tap BuyConfirmButton", "wait 1");
        Assert.Contains("Description \"" + prompt + "\"", Screen());

        Run("tap LackYesButton", "wait 1");
        Assert.Contains(store, Screen());
        // Following the prompt only opens the store; neither balance moves.
        Assert.Equal(5000, BBase.MY.GetItemCount(100));
        Assert.Equal(100, BBase.MY.GetItemCount(101));
    }

    [Fact]
    public void ExchangingDiamondsForCoinsFollowsTheTiersUntilTheDailyCap()
    {
        ToMainMenu();
        Run("tap AddCoinButton");
        string screen = Screen();
        Assert.Contains("Title \"今日兑换金币：0/3\"", screen);
        Assert.Contains("TxDiamCount \"10\"", screen);
        Assert.Contains("TxCoinCount \"1000\"", screen);

        Run("tap OKButton", "tap AddCoinButton");
        Assert.Contains("TxDiamCount \"20\"", Screen());
        // The fourth tap on AddCoinButton reopens the window after the third exchange so its
        // capped state can be read.
        Run("tap OKButton", "tap AddCoinButton", "tap OKButton", "tap AddCoinButton", "wait 2");
        screen = Screen();
        Assert.Contains("Title \"今日兑换金币：3/3\"", screen);
        Assert.Contains("OKButton [button: not interactable]", screen);
        Assert.Equal(11000, Saved(100));
        // 100 − 30 = 70 diamonds spent; the first two exchanges cost 10 and 20, so the third cost
        // 40.
        Assert.Equal(30, Saved(101));
        Assert.Equal(3, Saved().CurrentBuyCoinCount);
    }

    [Fact]
    public void TheFuelExchangeUsesTheVipTiersAndTooFewDiamondsAsksToTopUp()
    {
        // VIP level 1 raises the daily fuel cap to 4, and 25 diamonds pays for only the first
        // exchange.
        ToMainMenuWith(s => { s.VipLevel = 1; s.Bag.First(b => b.ID == 101).Count = 25; });
        Run("tap AddFuelButton");
        string screen = Screen();
        Assert.Contains("Title \"今日兑换燃料：0/4\"", screen);
        Assert.Contains("TxFuelCount \"10\"", screen);

        Run("tap OKButton", "tap AddFuelButton", "tap OKButton", "wait 1");
        Assert.Contains("ContentTx \"钻石不足,是否前往充值\"", Screen());
        // The first exchange cost 10 diamonds (25 → 15) and added 10 fuel (50 → 60); the second
        // needs more than the 15 left, so it is refused.
        Assert.Equal(15, BBase.MY.GetItemCount(101));
        Assert.Equal(60, BBase.MY.GetItemCount(102));

        Run("tap ConfirmBtn", "wait 1");
        Assert.Contains("Mod_DiamStore(Clone)", Screen());
    }

    [Fact]
    public void BuyingDiamondsRunsThePayPathAndGrantsNothing()
    {
        ToMainMenu();
        Run("tap AddDiamondButton", "wait 1");
        string screen = Screen();
        Assert.Equal(3, Count(screen, "DiamondGoods(Clone)"));
        Assert.Contains("ExchangeDsc \"购买300钻石\"", screen);
        Assert.Contains("CostMsg \"¥30\"", screen);

        Run("tap OrderButton#2", "wait 5");
        // The order creates exactly one BKAStoreBuyer, but neither diamonds nor VIP experience
        // change.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<BKAStoreBuyer>());
        Assert.Equal(100, BBase.MY.GetItemCount(101));
        Assert.Equal(0, BBase.MY.MyCurVipExp);
    }

    [Fact]
    public void TheVipScreenShowsTheLevelAndAnAllowedGiftIsClaimedAndSaved()
    {
        ToMainMenuWith(s => s.VipLevel = 1);
        Run("tap VIPButton", "wait 1");
        string screen = Screen();
        Assert.Contains("LevelText \"升级到VIP2\"", screen);
        Assert.Contains("ProcessText \"0/300\"", screen);
        Assert.Equal(3, Count(screen, "VIPPage(Clone)"));
        // At least one page's buy button is shown disabled.
        Assert.Contains("BuyButton [button: not interactable]", screen);

        Run("tap BuyButton#1", "wait 2");
        Assert.Contains("HaveBought \"已购买\"", Screen());
        Assert.Equal(90, Saved(101));
        // The claimed gift cost 10 diamonds (100 → 90) and added 5000 coins, and both changes are
        // saved.
        Assert.Equal(10000, Saved(100));
        Assert.Equal(1, Saved().VipGiftData);
    }

    [Fact]
    public void ANotAllowedVipGiftGivesTheCodesTipAndTooFewDiamondsTheTopUpPrompt()
    {
        ToMainMenuWith(s => { s.VipLevel = 2; s.Bag.First(b => b.ID == 101).Count = 20; });
        Run("tap VIPButton", "wait 1");
        BUIVIPInformItemCom[] pages = UnityEngine.Object.FindObjectsOfType<BUIVIPInformItemCom>();
        // The level-3 page's click handler is called directly, without going through its button,
        // so the level check itself produces the tip.
        pages.First(p => p.VipLevel == 3).OnClickBuyBtn();
        Run("wait 1");
        Assert.Contains("TipText \"当前VIP等级不足\"", Screen());

        // Gift 2 is allowed at VIP 2 but costs more than the 20 diamonds given, so it reaches the
        // top-up prompt instead.
        Run("tap TipOKButton", "tap BuyButton#2", "wait 1");
        Assert.Contains("Description \"钻石不足，是否前往充值？\"", Screen());
        Run("tap LackYesButton", "wait 1");
        Assert.Contains("Mod_DiamStore(Clone)", Screen());
        Assert.Equal(20, BBase.MY.GetItemCount(101));
    }
}
