/*
 * Drives the whole game through taps and waits against the game server the player starts, then
 * reads the rendered screen text and the saved player data. Restart boots again on the same data
 * folder. That lets the tests check what carries over between runs, such as fetched boards, a
 * committed combat point and a claimed reward. One test points the server variable at an
 * unreachable address to see the offline messages.
 */
using System;
using System.Linq;
using System.Net.Http;
using Player;
using Xunit;

// The screens fed by the game server (stubs/GameServer, started by the player): rankings, game modes, the
// announcement page and news board, the online shop's gift offers and their unpaid orders.
public class WebTests : GameTest
{
    // A restart (same data folder) to the main menu, then these taps.
    void Restart(params string[] taps)
    {
        Boot();
        Run("tap StartButton", "wait 3");
        Run(taps);
    }

    [Fact]
    public void RankingsShowTheServersBoardsWithTheCommittedCombatPointAndTheRankRewardOncePerDay()
    {
        ToMainMenu();
        Assert.Equal(1800, BBase.MY.MyCombatPoint);
        Restart("tap RankingButton", "wait 1");
        string me = ICWebCenter.CENTER.NICKY;
        string screen = Screen();
        Assert.Contains("FloorList", screen);
        Assert.Contains("Name \"SkyAce\"", screen);
        Assert.Contains("Score \"12\"", screen);

        // The boards are fetched when the game starts, so the combat point the last run committed is listed now.
        Run("tap CombatPointTab", "wait 1");
        screen = Screen();
        Assert.DoesNotContain("FloorList", screen);
        int falcon = screen.IndexOf("Name \"Falcon\""), mine = screen.IndexOf("Name \"" + me + "\""), nova = screen.IndexOf("Name \"Nova\"");
        // The board is ordered by score, so the player's entry must sit between Falcon and Nova.
        Assert.True(falcon >= 0 && falcon < mine && mine < nova, screen);
        Assert.Contains("Score \"1800\"", screen.Substring(mine));
        // MyRow after Nova shows the player's own row drawn once more below the list.
        Assert.Contains("MyRow", screen.Substring(nova));
        Assert.Contains("Count \"20\"", screen);
        Assert.Contains("CollectButton [button: not interactable]", screen);   // no tower run yet: no rank reward

        BBase.MY.MyMap.FirstPlayUnlimitLevel = true;   // what a tower run leaves in the save
        BBase.MY.MyMap.HighestUnlimitFloor = 1;
        BBase.MY.Save();
        Run("wait 2");
        // Collect is tapped twice, yet item 101 ends at 120. A single payout of the listed Count
        // 20 is expected, after which the button stops being interactable.
        Restart("tap RankingButton", "wait 1", "tap CombatPointTab", "wait 1", "tap CollectButton", "tap CollectButton", "wait 3");
        Assert.Equal(120, BBase.MY.GetItemCount(101));
        screen = Screen();
        Assert.Contains("DescriptionTx \"领取成功\"", screen);
        Assert.Contains("CollectButton [button: not interactable]", screen);

        // Another restart the same day keeps the button disabled and the count at 120, which is
        // the once-per-day rule.
        Restart("tap RankingButton", "wait 1", "tap CombatPointTab", "wait 1");
        Assert.Contains("CollectButton [button: not interactable]", Screen());
        Assert.Equal(120, BBase.MY.GetItemCount(101));
    }

    [Fact]
    public void GameModesComeFromTheServerAndEnterAsTheirTypeSays()
    {
        ToMainMenu();
        Run("tap ModeButton", "wait 2");
        string screen = Screen();
        Assert.Contains("Caption \"无限之塔\"", screen);
        Assert.Contains("Caption \"杀戮战场\"", screen);
        Assert.Contains("Remain \"在1小时，59分钟后关闭 \"", screen);

        // Mode 3 is closed and answers with a dialog. ConfirmBtn closes it before mode 1 is
        // entered, which loads the unlimited-mode prefab.
        Run("tap EnterButton#3", "wait 1");
        Assert.Contains("ContentTx \"模式还未开启.\"", Screen());
        Run("tap ConfirmBtn", "tap EnterButton#1", "wait 2");
        Assert.Contains("Mod_Unlimited(Clone)", Screen());
    }

    [Fact]
    public void WithNoServerAnswerTheModesScreenOffersToReconnectAndTheBoardsSayTheyCantConnect()
    {
        // Port 1 on loopback normally has no listener, so every request fails. The finally block
        // clears the variable so later tests reach the real server.
        Environment.SetEnvironmentVariable(GamePlayer.ServerVariable, "http://127.0.0.1:1");
        try
        {
            ToMainMenu();
            Run("tap ModeButton", "wait 4");
            string screen = Screen();
            Assert.Contains("ContentTx \"连接超时，是否重新连接\"", screen);
            Assert.DoesNotContain("ModeItem", screen);

            ToMainMenu();
            Run("tap RankingButton", "wait 4");
            Assert.Contains("ContentTx \"1无法连接到服务器\"", Screen());
        }
        finally { Environment.SetEnvironmentVariable(GamePlayer.ServerVariable, null); }
    }

    [Fact]
    public void TheNoticeButtonOpensTheServersAnnouncementPageAndTheNewsBoardShowsItsMessages()
    {
        ToMainMenu();
        // The news board's message appears only after its request completes, hence the wait.
        Run("wait 3");
        Assert.Contains("Content \"欢迎来到天空射手！每日登录可领取奖励。\"", Screen());

        Run("tap NoticeButton", "wait 1");
        Assert.Contains("Caption \"公告\"", Screen());
        Assert.True(WebMediator.IsVisible());
        Assert.Equal(GamePlayer.ServerBase + "/news/welcome.html", WebMediator.Url);
        // Fetching the same URL directly checks that the server really serves the page the web
        // view was given.
        using (HttpClient http = new HttpClient())
            Assert.Contains("<h1>公告</h1>", http.GetStringAsync(WebMediator.Url).Result);
        Run("tap WebCloseButton");
        Assert.False(WebMediator.IsVisible());
    }

    [Fact]
    public void TheOnlineShopOffersTheShopPagesGiftsAndTheirOrdersStayUnpaid()
    {
        ToMainMenu();
        Run("tap OnlineShopButton", "wait 2");
        string screen = Screen();
        Assert.Contains("Caption \"快捷礼包\"", screen);
        Assert.Contains("Price \"6元\"", screen);

        Run("tap GiftsButton", "wait 1");
        screen = Screen();
        Assert.Contains("Title \"新手礼包\"", screen);
        Assert.Contains("Title \"成长礼包\"", screen);

        // Sixteen seconds lets the buyer's checks reach MaxCount. The order is never paid, so both
        // item counts stay at their starting values.
        Run("tap BuyButton#1", "wait 16");
        BKAStoreBuyer buyer = UnityEngine.Object.FindObjectsOfType<BKAStoreBuyer>().Single();
        Assert.False(string.IsNullOrEmpty(buyer.OrderID));
        Assert.Equal(buyer.MaxCount, buyer.Count);
        Assert.Equal(100, BBase.MY.GetItemCount(101));
        Assert.Equal(5000, BBase.MY.GetItemCount(100));
    }
}
