// The other combat scenes (endless tower, killing battle, eat level, hang-up challenge, bonus level): the combat scene's
// shared parts around each mode's BGCenter subclass, plus the mode's own objects and result windows.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class ModeScenes
    {
        public static void Register()
        {
            EngineLoop.RegisterScene("sc_unlimted", Tower);
            EngineLoop.RegisterScene("sc_KillingBattle", Killing);
            EngineLoop.RegisterScene("sc_EatCombat", Eat);
            // Hang-up and bonus levels run in the normal center, which picks their mode from the level id.
            EngineLoop.RegisterScene("sc_HangUpCombat", CombatScene.Build);
            EngineLoop.RegisterScene("sc_BonusCombat", CombatScene.Build);
        }

        // sc_unlimted: the tower center (its score on the battle screen), the floor counter and the tower result window.
        static void Tower()
        {
            DTRoot_CombatScene root = CombatScene.Build<BGCenter_Unlimited>(Floor);
            Object.FindObjectOfType<BGCenter>().IsUnlimitLevel = true;
            root.Mod_SettleUnlimited = TowerSettle();
        }

        // sc_KillingBattle: the killing center, its level table (BMapKilling) and the killing result windows.
        static void Killing()
        {
            DTRoot_CombatScene root = CombatScene.Build<BGCenter_Killing>(null);
            Object.FindObjectOfType<BGCenter>().IsUnlimitLevel = true;
            GameObject levels = Build.Go("BMapKilling", null, typeof(BMapKilling));
            Build.Tables(levels);
            WebWindows.LevelUrls(levels);
            BUISettleItem item = CombatWindows.SettleItem();
            root.Mod_KillingFail = MainScene.Window<BUIKillingFail>("Mod_KillingFail", w =>
            {
                Transform t = w.transform;
                Build.Text("Title", t, "战斗结束");
                w.ContentRt = Build.Ui<RectTransform>("Items", t);
                w.Mod_ItemPrefab = item;
                w.HighLightItem = Item("HighLightItem", t);
                w.HighLightItem.gameObject.SetActive(false);
                Build.Button("RestartButton", t, "Retry", w.OnRestartBt);
                Build.Button("ReturnButton", t, "Return", w.OnReturnBt);
                Build.Button("HangarButton", t, "Hangar", w.OnJumpHangarWindow);
                w.UltraEnhanceDiamCostTex = Build.Text("Cost", Build.Button("UltraEnhanceButton", t, "Full enhance", w.OnUltraEnhanceFighter).transform, "");
            });
            root.Mod_KillingSuccess = MainScene.Window<BUIKillingSuccess>("Mod_KillingSuccess", w =>
            {
                Transform t = w.transform;
                Build.Text("Title", t, "胜利");
                w.ContentRt = Build.Ui<RectTransform>("Items", t);
                w.Mod_ItemPrefab = item;
                Build.Button("RestartButton", t, "Retry", w.OnRestartBt);
                Build.Button("ReturnButton", t, "Return", w.OnReturnBt);
            });
        }

        // sc_EatCombat: the eat center and the dead bound, the upper screen from a little below the middle: an enemy
        // leaving it drops its loot there and is gone.
        static void Eat()
        {
            CombatScene.Build<BGCenter_EatLevel>(null);
            Build.Add<BGEatLevelDeadBound>("DeadBound", null).Bound = new Rect(-6f, -2f, 12f, 12f);
        }

        // The tower's floor counter on the battle screen.
        static void Floor(DTBattle w)
        {
            BUILevelInfo floor = Build.Ui<BUILevelInfo>("Floor", w.transform);
            floor.LevelRank = Build.Ui("FloorText", floor.transform, typeof(Text)).AddComponent<BUIRockText>();
            floor.LevelRank.Control = floor.LevelRank.GetComponent<Text>();
        }

        static BUISettleItem Item(string name, Transform parent)
        {
            BUISettleItem i = Build.Ui<BUISettleItem>(name, parent);
            i.ItemIconImg = Build.Ui<Image>("Icon", i.transform);
            i.ItemCountTx = Build.Text("Count", i.transform, "");
            return i;
        }

        // The tower result: this run's floor and the best, the drops of the run, retry and restart (both from the
        // restart floor), return, the hangar and the paid full enhance, with their fuel costs and today's tries.
        static BUISettleUnlimitedWindow TowerSettle()
        {
            BUISettleItem item = CombatWindows.SettleItem();
            return MainScene.Window<BUISettleUnlimitedWindow>("Mod_SettleUnlimited", w =>
            {
                Transform t = w.transform;
                Build.Text("Title", t, "挑战结束");
                w.RewardModule = Build.Ui<BUISettleUnlimitedRewardMod>("Floors", t);
                w.RewardModule.TxCurFloor = Build.Text("CurFloor", w.RewardModule.transform, "");
                w.RewardModule.TxMostFloor = Build.Text("BestFloor", w.RewardModule.transform, "");
                w.LevelDropReward = CombatWindows.DropList(Build.Ui("Drops", t).transform, item);
                w.TxCurTowerCount = Build.Text("Tries", t, "");
                w.ChallengeBtn = Build.Button("ChallengeButton", t, "Retry", w.OnChallenge);
                w.TxContinueChallengeFloor = Build.Text("From", w.ChallengeBtn.transform, "");
                w.TxChallengeCost = Build.Text("Cost", w.ChallengeBtn.transform, "");
                w.RestartChallengeBtn = Build.Button("RestartButton", t, "Restart", w.OnRestartChallenge);
                w.TxRestartChallengeCost = Build.Text("Cost", w.RestartChallengeBtn.transform, "");
                w.ReturnBtn = Build.Button("ReturnButton", t, "Return", w.OnReturn);
                w.HangarBtn = Build.Button("HangarButton", t, "Hangar", w.OnHangar);
                w.UltraEnhanceBtn = Build.Button("UltraEnhanceButton", t, "Full enhance", w.OnUltraEnhance);
                w.TxUltraEnhanceDiamCost = Build.Text("Cost", w.UltraEnhanceBtn.transform, "");
            });
        }
    }
}
