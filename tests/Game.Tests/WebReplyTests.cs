/*
 * Runs ICWebPage and its callers against a real HTTP server on loopback, so replies take the same
 * network path the game uses. ReplyServer answers each request with a fixed body chosen by its
 * last path segment. WebCenter builds pages whose URLs point at that server, and RunUntil steps
 * engine frames until the requests finish. The tests then check the page's own view (State,
 * WebResult) and what the leaderboard or store buyer parsed from it. As the assertions show, a
 * reply is an error code line, a result line and a log line, followed by the body.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// Server replies (NL.Web.NWResult) as ICWebPage reads them and its callers parse them, over a loopback server.
public class WebReplyTests : WorldTest
{
    // Answers each page (the last part of the URL's path) with a fixed reply.
    sealed class ReplyServer : IDisposable
    {
        readonly HttpListener m_Listener = new HttpListener();
        public readonly string Root;

        public ReplyServer(Dictionary<string, string> replies)
        {
            // Binding to port 0 lets the system pick a free port. The probe is stopped so that
            // HttpListener can take that port for Root.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            m_Listener.Prefixes.Add(Root);
            m_Listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    HttpListenerContext c;
                    // Dispose closes the listener, which makes GetContextAsync throw; returning
                    // here ends the background loop.
                    try { c = await m_Listener.GetContextAsync(); } catch (Exception) { return; }
                    byte[] body = Encoding.UTF8.GetBytes(replies[c.Request.Url.AbsolutePath.Trim('/')]);
                    c.Response.ContentLength64 = body.Length;
                    c.Response.OutputStream.Write(body, 0, body.Length);
                    c.Response.Close();
                }
            });
        }

        public void Dispose() { m_Listener.Close(); }
    }

    // A web center whose pages (one per function) point at the server, as ICWebCenter finds them in Awake.
    static ICWebPage[] WebCenter(ReplyServer server, params string[] functions)
    {
        // ICWebCenter is added only after every child page exists, so the pages are already in
        // place when its Awake looks for them.
        GameObject web = new GameObject("Web");
        ICWebPage[] pages = new ICWebPage[functions.Length];
        for (int i = 0; i < functions.Length; i++)
        {
            GameObject p = new GameObject(functions[i]);
            p.transform.SetParent(web.transform);
            pages[i] = p.AddComponent<ICWebPage>();
            pages[i].Function = functions[i];
            pages[i].URL = server.Root + functions[i];
        }
        web.AddComponent<ICWebCenter>();
        return pages;
    }

    static void RunUntil(Func<bool> done)
    {
        // Stops after at most 300 frames. A timeout returns quietly and leaves the failure to the
        // test's assertions.
        for (int f = 0; f < 300 && !done(); f++) EngineLoop.RunFrame();
    }

    /// <summary>
    /// Wires a board to the two pages by function name and returns once both requests have
    /// finished. The pages are handed out so the tests can inspect their state.
    /// </summary>
    static BKALeaderBoardScoreMsgData Board(ReplyServer server, out ICWebPage listPage, out ICWebPage userPage)
    {
        ICWebPage[] pages = WebCenter(server, "BoardList", "BoardUser");
        listPage = pages[0];
        userPage = pages[1];
        BKALeaderBoardScoreMsgData board = new GameObject("Board").AddComponent<BKALeaderBoardScoreMsgData>();
        board.GameName = "DMX";
        board.WebScoreMsgListPage = "BoardList";
        board.WebUserScoreMsgPage = "BoardUser";
        // Both pages must be done, since the board reads its list and its user entry from separate
        // requests.
        RunUntil(() => Array.TrueForAll(pages, p => p.CountOf > 0 && !p.isRunning));
        return board;
    }

    [Fact]
    public void LeaderBoardReadsTheBoardTableAndTheUserEntry()
    {
        using (ReplyServer server = new ReplyServer(new Dictionary<string, string>
        {
            { "BoardList", "0\r\nOK\r\n\r\nnicky\taccount\tscore\r\nAce\tp1\t900\r\n\tabcdefghij\t800\r\n" },
            { "BoardUser", "0\r\nOK\r\n\r\nnicky=\r\naccount=abcdefghij\r\nscore=750\r\nrankno=3\r\n" },
        }))
        {
            ICWebPage listPage, userPage;
            BKALeaderBoardScoreMsgData board = Board(server, out listPage, out userPage);

            Assert.Equal(ICWebState.plSuccess, listPage.State);
            Assert.Equal("OK", listPage.WebResult.Result);
            // The nicky/account/score header names the columns, so the two data rows become two
            // entries, ranked 1 and 2 in reply order.
            Assert.Equal(2, board.ScoreMsgList.Count);
            Assert.Equal(("Ace", 900L, 1), (board.ScoreMsgList[0].UserName, board.ScoreMsgList[0].UserScore, board.ScoreMsgList[0].UserRank));
            // The second row has an empty nicky, and the expected name is ACC plus the first five
            // characters of its account: abcdefghij gives ACCabcde.
            Assert.Equal(("ACCabcde", 800L, 2), (board.ScoreMsgList[1].UserName, board.ScoreMsgList[1].UserScore, board.ScoreMsgList[1].UserRank));
            // The user reply uses key=value lines: rankno=3 becomes UserRank 3, and the same
            // empty-nicky rule applies.
            Assert.Equal(("ACCabcde", 750L, 3), (board.UserScoreMsg.UserName, board.UserScoreMsg.UserScore, board.UserScoreMsg.UserRank));
        }
    }

    [Fact]
    public void PageRefusesANonReplyAndTheCallerIgnoresAnErrorReply()
    {
        using (ReplyServer server = new ReplyServer(new Dictionary<string, string>
        {
            { "BoardList", "<html>busy</html>\nnicky\tscore\nX\t1\n" },
            { "BoardUser", "1\nERR\nNo board yet\nnicky=X\nscore=5\n" },
        }))
        {
            ICWebPage listPage, userPage;
            BKALeaderBoardScoreMsgData board = Board(server, out listPage, out userPage);

            // A first line that is not an error code fails the page and leaves no WebResult, even
            // though a table follows.
            Assert.Equal(ICWebState.plFaild, listPage.State);
            Assert.Null(listPage.WebResult);
            Assert.Null(board.ScoreMsgList);                    // the engine gives a list of unserialized rows no value
            // Error code 1 still counts as a successful fetch that keeps Error and Log. It is the
            // caller that declines to fill UserScoreMsg.
            Assert.Equal(ICWebState.plSuccess, userPage.State);
            Assert.Equal(1, userPage.WebResult.Error);
            Assert.Equal("No board yet", userPage.WebResult.Log);
            Assert.Null(board.UserScoreMsg);
        }
    }

    [Fact]
    public void StoreBuyerTakesTheOrderIdThenReadsStateAndGoodsFromThePayCheck()
    {
        using (ReplyServer server = new ReplyServer(new Dictionary<string, string>
        {
            { "PayRequest", "0\nOK\n\nORD-77" },
            { "PayCheck", "0\nOK\n\nstate=1\ngoods=101=10;106=5\n" },
        }))
        {
            WebCenter(server, "PayRequest", "PayCheck");
            BBase.DEPOT = new GameObject("Depot").AddComponent<BDepot>();
            BBase.DEPOT.Info = new TextAsset("id\tname\n900\tOther\n");
            BBase.MY = new GameObject("My").AddComponent<BMy>();
            BKAStoreBuyer buyer = new GameObject("Buyer").AddComponent<BKAStoreBuyer>();
            EngineLoop.RunFrame();
            BDItemGroup sold = null;
            buyer.Buy(new PayDataSI { GoodName = "Pack", GoodCount = 1, Goods = "101=10;106=5", Currence = 6, Desc = "Pack", _SellBack = (ok, group) => sold = group });
            RunUntil(() => sold != null);

            // The whole body after the blank log line, ORD-77, becomes the order id.
            Assert.Equal("ORD-77", buyer.OrderID);
            // The goods value is read as item=count pairs split on ';', giving item 101 with 10
            // and item 106 with 5.
            Assert.Equal(2, sold.Count);
            Assert.Equal(10, sold.GetItemCount(101));
            Assert.Equal(5, sold.GetItemCount(106));
        }
    }
}
