// sc_main's screens fed by the game server, as their prefabs would hold them: rankings (BUIRankingWindow), game modes
// (BUIModeWindow), the online shop (BUIActivityWindow), DTRoot's gift offers (BUISingleGift, BUIMultiGift) and web
// view (BUIWebView), and the scene's news board (ICEMM); every URL they hold comes from GamePlayer.ServerBase.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Builds the server-fed screens and prefabs. Each fills a component's fields with child
    /// objects, and every URL is set by concatenating a path onto GamePlayer.ServerBase.
    /// </summary>
    public static class WebWindows
    {
        // The leaderboards (SDKConnecter ids), the board names the server keeps them under, and their tabs' labels.
        public static readonly (string Id, string Name, string Label)[] Boards =
        {
            (SDKConnecter.CRankingLeaderBoardId, "Floor", "爬塔"),
            (SDKConnecter.CCombatPointLeaderBoardId, "CombatPoint", "战力"),
            (SDKConnecter.CKillingCountLeaderBoardId, "Kills", "击杀"),
        };

        /// <summary>Points the level-file readers' URLs (BMap's) under root at the game server.</summary>
        public static void LevelUrls(GameObject root)
        {
            // Passing true includes inactive children, so readers under disabled objects are also
            // pointed at the server. The three reader types each get their own path: "/levels",
            // "/level_ul" and "/level_kl".
            foreach (BMapLevelInfo r in root.GetComponentsInChildren<BMapLevelInfo>(true)) r.URL_LevelInfo = GamePlayer.ServerBase + "/levels";
            foreach (BUnlimitMapInfo r in root.GetComponentsInChildren<BUnlimitMapInfo>(true)) r.URL_LevelInfo = GamePlayer.ServerBase + "/level_ul";
            foreach (BMapKilling r in root.GetComponentsInChildren<BMapKilling>(true)) r.URL_LevelInfo = GamePlayer.ServerBase + "/level_kl";
        }

        static BUIRockText RockText(string name, Transform parent)
        {
            // The object carries both a Text and a BUIRockText. Control is then pointed at that
            // same Text, so the component drives the text on its own object.
            BUIRockText r = Build.Ui(name, parent, typeof(Text), typeof(BUIRockText)).GetComponent<BUIRockText>();
            r.Control = r.GetComponent<Text>();
            return r;
        }

        static ICWebImage WebImage(string name, Transform parent)
        {
            // The Image is added alongside the ICWebImage on one object and is not referenced
            // separately.
            return Build.Ui(name, parent, typeof(Image), typeof(ICWebImage)).GetComponent<ICWebImage>();
        }

        /// <summary>
        /// Makes a prefab with a RectTransform root and a component T, then passes T to fill before
        /// returning it. The return value is set only inside the callback, the same way RewardItem
        /// and PopItem work.
        /// </summary>
        static T Prefab<T>(string name, Action<T> fill) where T : Component
        {
            T c = null;
            EngineLoop.MakePrefab(name, go =>
            {
                go.AddComponent<RectTransform>();
                c = go.AddComponent<T>();
                fill(c);
            });
            return c;
        }

        // ---- Mod_Ranking: a tab per leaderboard, its player list with the player's own row, the rank reward ----
        public static BUIRankingWindow Ranking()
        {
            // One row prefab serves all board lists. RowParts gives it the same parts as each
            // list's own player row.
            BUIRankingPlayerScrollItem row = Prefab<BUIRankingPlayerScrollItem>("RankRow", r => RowParts(r));
            BUIRankingRewardScrollItemCom reward = Prefab<BUIRankingRewardScrollItemCom>("RewardItem", r =>
            {
                r.ItemIconImg = r.gameObject.AddComponent<Image>();
                r.ItemCountTx = Build.Text("Count", r.transform, "");
            });
            return MainScene.Window<BUIRankingWindow>("Mod_Ranking", w =>
            {
                Transform t = w.transform;
                // The default board is Boards[0], Floor, which matches the only tab that starts on
                // and selected.
                w.DefaultLeaderboardID = Boards[0].Id;
                w.ReturnBtn = Build.Button("ReturnButton", t, "返回", w.OnClickReturn);
                BUIRankingSelectLeaderBoardMod tabs = Build.Ui<BUIRankingSelectLeaderBoardMod>("LeaderBoards", t);
                // With every tab in one ToggleGroup, turning one tab on turns the others off.
                ToggleGroup group = tabs.gameObject.AddComponent<ToggleGroup>();
                BUIRankingPlayerScrollMod lists = Build.Ui<BUIRankingPlayerScrollMod>("Players", t);
                lists.RankIconList = new List<Sprite>();
                lists.RankImgList = new List<Sprite>();
                for (int i = 0; i < Boards.Length; i++)
                {
                    // Tab objects are named from the board name, giving FloorTab, CombatPointTab
                    // and KillsTab.
                    Toggle toggle = Build.Ui(Boards[i].Name + "Tab", tabs.transform, typeof(Image), typeof(Toggle)).GetComponent<Toggle>();
                    toggle.group = group;
                    toggle.isOn = i == 0;
                    Build.Text("Text", toggle.transform, Boards[i].Label);
                    BUIRankingLeaderBoardTge tab = toggle.gameObject.AddComponent<BUIRankingLeaderBoardTge>();
                    tab.LeaderBoardID = Boards[i].Id;
                    tab.SelectedFlagGo = Build.Ui("Selected", toggle.transform);
                    tab.SelectedFlagGo.SetActive(i == 0);
                    // Tabs are spaced 160 apart on x, and selection only raises y by 10. For i = 2
                    // the values are (320, 0, 0) and (320, 10, 0), with a Duration of 0.2.
                    tab.DeselectValue = new Vector3(i * 160, 0, 0);
                    tab.SelectValue = new Vector3(i * 160, 10, 0);
                    tab.Duration = 0.2f;

                    // Each board gets its own list, matched to its tab by the same LeaderboardID.
                    BUIRankingPlayerScrollCom list = Build.Ui<BUIRankingPlayerScrollCom>(Boards[i].Name + "List", lists.transform);
                    list.LeaderboardID = Boards[i].Id;
                    list.Content = (RectTransform)Build.Ui("Content", list.transform).transform;
                    list.Mod_PlayerItemPrefab = row;
                    // The player's own row is built in place inside the list rather than
                    // instantiated from the row prefab. It still gets identical parts through
                    // RowParts.
                    list.LocalPlayerCom = RowParts(Build.Ui<BUIRankingPlayerScrollItem>("MyRow", list.transform));
                }
                BUIRankingRewardScrollMod rewards = Build.Ui<BUIRankingRewardScrollMod>("Rewards", t);
                rewards.Content = (RectTransform)Build.Ui("Content", rewards.transform).transform;
                rewards.Mod_RewardItemPrefab = reward;
                rewards.CollectionBtn = Build.Button("CollectButton", rewards.transform, "领取", rewards.OnClickCollectionBtn);
                // The collect button starts disabled.
                rewards.CollectionBtn.interactable = false;
                BUIRankingPopupMod popup = Build.Ui<BUIRankingPopupMod>("Popup", t);
                popup.DescriptionTx = Build.Text("DescriptionTx", popup.transform, "");
                popup.OnConfirmBtn = Build.Button("PopupConfirmButton", popup.transform, "确定", popup.OnClickConfirm);
            });
        }

        /// <summary>
        /// Returns the same item so it can be used inline, as when building MyRow. The background
        /// Image sits on the row's root.
        /// </summary>
        static BUIRankingPlayerScrollItem RowParts(BUIRankingPlayerScrollItem r)
        {
            Transform t = r.transform;
            r.PlayerBackground = r.gameObject.AddComponent<Image>();
            r.PlayerRankImg = Build.Ui<Image>("RankImg", t);
            r.PlayerIconImg = Build.Ui<Image>("Icon", t);
            r.PlayerRankTx = Build.Text("Rank", t, "");
            r.PlayerNameTx = Build.Text("Name", t, "");
            r.PlayerScoreTx = Build.Text("Score", t, "");
            return r;
        }

        // ---- Mod_Mode: the modes the server lists (one BUIModeItem each), its connection tip ----
        public static BUIModeWindow Modes()
        {
            // The icon, header and footer are web images, while the frame and main images are
            // plain Images.
            BUIModeItem item = Prefab<BUIModeItem>("ModeItem", m =>
            {
                Transform t = m.transform;
                m.ImgMain = m.gameObject.AddComponent<Image>();
                m.ImgAssit = Build.Ui<Image>("Frame", t);
                m.ICON = WebImage("Icon", t);
                m.Header = WebImage("Header", t);
                m.Footer = WebImage("Footer", t);
                m.txCaption = Build.Text("Caption", t, "");
                m.txDesc = Build.Text("Desc", t, "");
                m.txRemain = Build.Text("Remain", t, "");
                // The enter button calls OnSelected on the item itself, so each instantiated item
                // reports its own selection.
                Build.Button("EnterButton", t, "进入", m.OnSelected);
            });
            return MainScene.Window<BUIModeWindow>("Mod_Mode", w =>
            {
                Transform t = w.transform;
                w.Mod_Nodeitem = item;
                // NodeRoot is the parent under which mode items from Mod_Nodeitem are placed.
                w.NodeRoot = Build.Ui("Modes", t).transform;
                w.ReturnBtn = Build.Button("ReturnButton", t, "返回", null);
                // These three buttons jump straight to fixed modes and do not go through the
                // server-listed items.
                Build.Button("UltimateButton", t, "无限之塔", w.OnClickJumpUltimate);
                Build.Button("LeaderButton", t, "排行挑战", w.OnClickJumpLeader);
                Build.Button("HighspeedButton", t, "极速模式", w.OnClickJumpHighspeed);
                BUIModeWebPopTipModule tip = Build.Ui<BUIModeWebPopTipModule>("WebPopTip", t);
                tip.DescriptionTx = Build.Text("DescriptionTx", tip.transform, "");
                // Each tip button sits in its own panel object, kept as ConfirmPanelGo and
                // CancelPanelGo so the panels can be handled apart.
                tip.ConfirmPanelGo = Build.Ui("ConfirmPanel", tip.transform);
                tip.ConfirmBtn = Build.Button("RetryButton", tip.ConfirmPanelGo.transform, "重试", tip.OnClickConfirm);
                tip.CancelPanelGo = Build.Ui("CancelPanel", tip.transform);
                tip.CancelBtn = Build.Button("CancelButton", tip.CancelPanelGo.transform, "取消", tip.OnClickCancel);
            });
        }

        // ---- Mod_Activity: the online shop, holding the web shop (ICWebShop, the Shop page's offers; it asks for them
        // when the shop first opens, once the player's progress is loaded); it offers a single gift (shop type 1) and
        // lists the gift packs ----
        public static BUIActivityWindow Activity()
        {
            return MainScene.Window<BUIActivityWindow>("Mod_Activity", w =>
            {
                w.GiftType = 1;
                // The shop is a plain child object holding ICWebShop, and no field of the window
                // refers to it.
                Build.Go("WebShop", w.transform, typeof(ICWebShop));
                Build.Text("Title", w.transform, "在线商城");
                // The gifts button opens the gift-pack list through OpenMulitGift, and the back
                // button calls OpenMain.
                Build.Button("GiftsButton", w.transform, "礼包", w.OpenMulitGift);
                Build.Button("BackButton", w.transform, "返回", w.OpenMain);
            });
        }

        // ---- DTRoot's Mod_SingleGift: one offer of the Shop page ----
        public static BUISingleGift SingleGift()
        {
            return Prefab<BUISingleGift>("Mod_SingleGift", g =>
            {
                Transform t = g.transform;
                // MainForColor is the gift's own root Image. RankColors holds three colors: white,
                // green and yellow.
                g.MainForColor = g.gameObject.AddComponent<Image>();
                g.RankColors = new[] { Color.white, Color.green, Color.yellow };
                // Caption, description and price are rock texts, each driving a Text on its own
                // object.
                g.Caption = RockText("Caption", t);
                g.Desc = RockText("Desc", t);
                g.Price = RockText("Price", t);
                g.ICON = WebImage("Icon", t);
                g.TopTip = WebImage("TopTip", t);
                g.BottomTip = WebImage("BottomTip", t);
                // Items is a plain Text kept in DebugItem.
                g.DebugItem = Build.Text("Items", t, "");
                // Buying calls BuyCommit and closing calls Close, both on the gift itself.
                Build.Button("GiftBuyButton", t, "购买", g.BuyCommit);
                Build.Button("GiftCloseButton", t, "关闭", g.Close);
            });
        }

        // ---- DTRoot's Mod_MultiGift: the gift packs of the Shop page, each with its contents ----
        public static BUIMultiGift MultiGift()
        {
            // The prefabs are made innermost first, because each one holds a reference to the one
            // made before it.
            BUIMultiGiftGetItem content = Prefab<BUIMultiGiftGetItem>("GiftContent", c =>
            {
                c.ItemIconImg = c.gameObject.AddComponent<Image>();
                c.ItemCountTx = Build.Text("Count", c.transform, "");
            });
            BUIMultiGiftGoodsItem goods = Prefab<BUIMultiGiftGoodsItem>("GiftPack", g =>
            {
                Transform t = g.transform;
                g.ItemIconImg = WebImage("Icon", t);
                g.ItemTitleTx = Build.Text("Title", t, "");
                g.ItemCostTx = Build.Text("Cost", t, "");
                // Contents is the parent for this pack's content items, instantiated from
                // Mod_GetItem.
                g.Content = Build.Ui("Contents", t).transform;
                g.Mod_GetItem = content;
                g.BuyBtn = Build.Button("BuyButton", t, "购买", g.BuyShopItem);
            });
            return Prefab<BUIMultiGift>("Mod_MultiGift", m =>
            {
                // Packs is the parent for the goods items made from Mod_GoodsItem.
                m.Content = Build.Ui("Packs", m.transform).transform;
                m.Mod_GoodsItem = goods;
                m.OnReturnBtn = Build.Button("GiftsReturnButton", m.transform, "返回", m.OnClickReturnBtn);
            });
        }

        // ---- DTRoot's Mod_Web: the web view (its page shown by the web-view plugin) ----
        public static BUIWebView WebView()
        {
            return Prefab<BUIWebView>("Mod_Web", v =>
            {
                // The view core is added to the view's own root object.
                v.WebCore = v.gameObject.AddComponent<ICWebViewCore>();
                // The page URL is ServerBase followed by "/welcome.html".
                v.URL = GamePlayer.ServerBase + "/welcome.html";
                v.Caption = Build.Text("Caption", v.transform, "");
                Build.Button("WebCloseButton", v.transform, "关闭", v.Close);
            });
        }

        // ---- the scene's news board: ICEMM polls the BoardRequest page, BUIBoardCast shows each message ----
        public static void NewsBoard(Transform canvas)
        {
            BUIBoardCast board = Build.Ui<BUIBoardCast>("NewsBoard", canvas);
            // The board is its own root, so messages made from Mod_Borad are placed directly under
            // it.
            board.BoradRoot = board.transform;
            board.Mod_Borad = Prefab<BUIComBorad>("News", b =>
            {
                b.Caption = Build.Text("Caption", b.transform, "");
                // The content object carries both a Text and a BUILoopText. The next line points
                // Control at that Text.
                b.Content = Build.Ui("Content", b.transform, typeof(Text), typeof(BUILoopText)).GetComponent<BUILoopText>();
                b.Content.Control = b.Content.GetComponent<Text>();
            });
            // ICEMM gets an object with no parent, so it lives at the scene root outside the
            // canvas. Its UI field links it to the board built here.
            Build.Go("ICEMM", null, typeof(ICEMM)).GetComponent<ICEMM>().UI = board;
        }
    }
}
