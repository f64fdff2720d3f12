// sc_main: the main-menu scene, its window manager (DTRoot_MainScene) and the window prefabs it opens.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using NL.U3D.UI.WindowFram;

namespace Player
{
    public static class MainScene
    {
        public static void Build()
        {
            // The scene's EventSystem is what GamePlayer.Tap and Drag pass as EventSystem.current
            // when they build their PointerEventData.
            Player.Build.Go("EventSystem", null, typeof(EventSystem));
            Canvas canvas = Player.Build.Canvas("Canvas");
            DTRoot_MainScene root = Player.Build.Ui<DTRoot_MainScene>("DTRoot_MainScene", canvas.transform);
            root.UseV2 = true;
            MainMenu.Helpers(root);
            // Each Mod_ field gets the component on a dormant window prefab, not a live window.
            root.Mod_Main = MainWindow();
            root.Mod_Hangar = HangarWindow.Build();
            root.Mod_Achievement = AchievementWindow.Build();
            root.Mod_Unlimited = MainMenu.Unlimited();
            root.Mod_Map = MapWindow.Build();
            root.Mod_Ligeance = TerritoryWindow.Build();
            root.Mod_Store = StoreWindows.Store();
            root.Mod_DiamStore = StoreWindows.DiamStore();
            root.Mod_VIP = StoreWindows.Vip();
            root.CoinStore = StoreWindows.CoinStore(root.transform);
            root.FuelStore = StoreWindows.FuelStore(root.transform);
            root.Mod_Ranking = WebWindows.Ranking();
            root.Mod_Mode = WebWindows.Modes();
            root.Mod_Activity = WebWindows.Activity();
            root.Mod_SingleGift = WebWindows.SingleGift();
            root.Mod_MultiGift = WebWindows.MultiGift();
            root.Mod_Web = WebWindows.WebView();
            root.Mod_Manual = ManualWindow.Build();
            WebWindows.NewsBoard(canvas.transform);
            // This must run after Mod_Main and Mod_Map are set. Guide.Node searches those windows'
            // children for MapButton and Level1 and adds a node to what it finds, so calling it
            // earlier or renaming those buttons leaves it nothing to mark.
            Guide.Build(root);
        }

        /// <summary>A window prefab: the DeskTop class on a UI object, built by fill, dormant until the root instantiates it.</summary>
        public static T Window<T>(string name, Action<T> fill) where T : DeskTop
        {
            // This is assigned inside the callback, so the method returns the component only
            // because MakePrefab runs the callback before it returns, as Guide's Bubble and Arrow
            // also rely on.
            T window = null;
            EngineLoop.MakePrefab(name, go =>
            {
                // The RectTransform is added first, so the window is a UI object before T and the
                // children fill creates are attached to it.
                go.AddComponent<RectTransform>();
                window = go.AddComponent<T>();
                // When fill is null, the prefab holds only the bare DeskTop subclass.
                fill?.Invoke(window);
            });
            return window;
        }

        static T Module<T>(string name, Transform parent) where T : Component
        {
            T m = Player.Build.Ui<T>(name, parent);
            Player.Build.Blanks(m);
            return m;
        }

        static BUIRockText RockText(string name, Transform parent)
        {
            BUIRockText r = Player.Build.Ui<BUIRockText>(name, parent);
            // The rock text drives a Text on its own object; ModeScenes.Floor wires its counter
            // the same way.
            r.Control = r.gameObject.AddComponent<Text>();
            return r;
        }

        // Mod_Main: the main menu (DTMain) with its currency bar and the buttons the inspector wired.
        static DTMain MainWindow()
        {
            return Window<DTMain>("Mod_Main", w =>
            {
                Transform t = w.transform;
                w.PlayerVIPTex = Player.Build.Text("PlayerVIPTex", t, "");
                w.RoleDescTex = RockText("RoleDescTex", t);
                w.PlaneNameTex = RockText("PlaneNameTex", t);
                w.PlaneDescTex = RockText("PlaneDescTex", t);
                w.Mod_PlaneShower = MainMenu.PlaneShower();
                w.WelcomeURL = GamePlayer.ServerBase + "/news/welcome.html";
                w.Mod_SE_NormalBt = Sounds.Effect("SE_NormalBt", BAScense.ScenseType.stMain);
                BUIModCurrency currency = Player.Build.Ui<BUIModCurrency>("Currency", t);
                currency.coin = Player.Build.Text("Coin", currency.transform, "");
                currency.diamond = Player.Build.Text("Diamond", currency.transform, "");
                currency.fuel = Player.Build.Text("Fuel", currency.transform, "");
                StoreWindows.CurrencyButtons(currency);
                // Each pair names a button and its DTMain handler, and the label drops "Button"
                // from the name, so "MapButton" shows "Map". Typed taps and the guide's step 0
                // find buttons by these names.
                foreach (var b in new (string, UnityAction)[]
                {
                    ("MapButton", w.OpenDTMap), ("StoreButton", w.OpenDTStore), ("HangarButton", w.OpenDTHangar),
                    ("AchievementButton", w.OpenDTAchievement), ("TowerButton", w.OpenDTUnlimited), ("TerritoryButton", w.OpenDTLigeance),
                    ("RankingButton", w.OpenDTRanking), ("ModeButton", w.OpenDTMode), ("VIPButton", w.OpenDTVip),
                    ("ManualButton", w.OpenDTManual), ("ActivityButton", w.OpenDTActivity),
                    ("OnlineShopButton", w.OpenOnLineShop), ("NoticeButton", w.OpenWeb),
                    ("PrevPlaneButton", w.OnPlaneViewPrev), ("NextPlaneButton", w.OnPlaneViewNext),
                })
                    Player.Build.Button(b.Item1, t, b.Item1.Replace("Button", ""), b.Item2);
                w.gameObject.SetActive(false); // saved inactive: DTMain wakes, and fills its showcase, when first shown
            });
        }
    }
}
