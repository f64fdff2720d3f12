// The scenes, built in code as the Unity scenes would hold them (scene files are not in the repository).
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using NL.U3D.Frame;

namespace Player
{
    public static class Scenes
    {
        /// <summary>
        /// Scene builders are registered by name as delegates, and nothing is built here. Intro and
        /// MainScene.Build run only when EngineLoop asks for "sc_intro" or "sc_main". The remaining
        /// Register calls add their own scenes and prefabs the same way.
        /// </summary>
        public static void Register()
        {
            EngineLoop.RegisterScene("sc_intro", Intro);
            EngineLoop.RegisterScene("sc_main", MainScene.Build);
            Prefabs.Register();
            CombatScene.Register();
            ModeScenes.Register();
        }

        static void EventSystemObject()
        {
            Build.Go("EventSystem", null, typeof(EventSystem));
        }

        // ---- sc_intro: the persistent game objects and the title screen ----
        static void Intro()
        {
            // Root and its NFMSGCenter share one object. Root.msgCenter is set here by hand to
            // point at that object's NFMSGCenter.
            GameObject rootGo = Build.Go("Root", null, typeof(Root), typeof(NFMSGCenter));
            rootGo.GetComponent<Root>().msgCenter = rootGo.GetComponent<NFMSGCenter>();
            GameObject bbase = BBaseObject();

            // BAScense holds the two loaders. Both loaders get IsAutoJump set and are then left
            // inactive.
            GameObject scense = Build.Go("BAScense", null, typeof(BAScense));
            BAScense sc = scense.GetComponent<BAScense>();
            sc.ToMain = Build.Add<BALoaderToMain>("ToMain", scense.transform);
            sc.ToMain.IsAutoJump = true;
            sc.ToMain.gameObject.SetActive(false);
            BALoaderToCombat toCombat = Build.Ui<BALoaderToCombat>("ToCombat", scense.transform);
            toCombat.IsAutoJump = true;
            Build.Blanks(toCombat);
            // BGComics is assigned after Blanks has run on toCombat, so this value is the one the
            // field keeps.
            toCombat.BGComics = Build.Ui<BALoader_Comics>("BGComics", toCombat.transform);
            // A one-element comic array, loaded from the Resources path "Comics/Comic01".
            toCombat.BGComics.ComiceArray = new[] { Resources.Load<Sprite>("Comics/Comic01") };
            sc.ToCombat = toCombat;
            toCombat.gameObject.SetActive(false);

            // The EventSystem is created alongside the canvas because Unity UI buttons such as
            // StartButton only receive pointer input when an EventSystem exists in the scene.
            EventSystemObject();
            Canvas canvas = Build.Canvas("Canvas");
            // The title screen is a DTStart on the canvas with a title text and a Start button
            // wired to OnClickStartBtn. Its click sound is the "SE_NormalBt" effect prefab with
            // the default stAll filter.
            DTStart start = Build.Ui<DTStart>("DTStart", canvas.transform);
            start.Mod_NormalBt = Sounds.Effect("SE_NormalBt");
            Build.Text("Title", start.transform, "Sky Shooter");
            Build.Button("StartButton", start.transform, "Start", start.OnClickStartBtn);
        }

        // BBase keeps itself across scenes (DontDestroyOnLoad); the services every scene uses sit under it.
        static GameObject BBaseObject()
        {
            // Every service object is parented under BBase's transform, directly or one level
            // down. This places the whole set in one tree for the Tables and Link passes at the
            // end.
            GameObject bbase = Build.Go("BBase", null, typeof(BBase));
            Transform root = bbase.transform;
            Build.Go("BHangar", root, typeof(BHangar));
            Build.Go("BDepot", root, typeof(BDepot));
            // Several components can share one object; BMap, for example, carries its chapter,
            // level and bonus-level info components next to it.
            Build.Go("BMap", root, typeof(BMap), typeof(BMapChapterInfo), typeof(BMapLevelInfo), typeof(BMapBonusLevelInfo));
            Build.Go("BUnlimitMap", root, typeof(BUnlimitMap), typeof(BUnlimitMapInfo), typeof(BUnlimitMapRewardInfo));
            GameObject force = Build.Go("BForce", root, typeof(BForce));
            Build.Go("BForce_Boss", force.transform, typeof(BForce_Boss));
            Build.Go("BForce_Army", force.transform, typeof(BForce_Army));
            Build.Go("GameSYSTEM", root, typeof(GameSYSTEM));
            // The save service is keyed "BSaving". Its default save text is the text of the table
            // "_save/DefaultSaving".
            BSaving_Local saving = Build.Add<BSaving_Local>("BSaving", root);
            saving.Key = "BSaving";
            saving.DefaultSaving = Build.Table("_save/DefaultSaving").text;
            GameObject my = Build.Go("BMy", root, typeof(BMy));
            Build.Go("BMyBag", my.transform, typeof(BMyBag));
            Build.Go("BMyEquipment", my.transform, typeof(BMyEquipment));
            Build.Go("BMyOutlineFightCtrl", my.transform, typeof(BMyOutlineFightCtrl));
            Build.Go("BTips", root, typeof(BTips));
            Build.Go("BVipCenter", root, typeof(BVipCenter), typeof(BVipInfo), typeof(BCVipExchangeOrderInfo));
            Build.Go("BMarket", root, typeof(BMarket), typeof(BCMarketGoodsInfo));
            Build.Go("BShopManager", root, typeof(BShopManager), typeof(BShopInfo));
            Build.Go("BGiftCenter", root, typeof(BGiftCenter), typeof(BCGiftInfo));
            // The chest gifts unlock at 20, 60 and 100 points and grant gifts 11, 12 and 13 in
            // that order. The list has three entries, and the achievement window's points bar also
            // builds three chest buttons.
            Build.Go("BTaskCenter", root, typeof(BTaskCenter), typeof(BCAchievementConfig), typeof(BCDailyConfig)).GetComponent<BTaskCenter>().ChestGifts =
                new System.Collections.Generic.List<BTaskData.ChestGift>
                {
                    new BTaskData.ChestGift { ActiveChestGiftCount = 20, GiftID = 11 },
                    new BTaskData.ChestGift { ActiveChestGiftCount = 60, GiftID = 12 },
                    new BTaskData.ChestGift { ActiveChestGiftCount = 100, GiftID = 13 },
                };
            Build.Go("BOutlineFightManager", root, typeof(BOutlineFightManager), typeof(BOutlineDataInfo));
            Build.Go("BEventCenter", root, typeof(BEventCenter), typeof(BEventInfo));
            Build.Go("BEventBehaviorManager", root, typeof(BEventBehaviorManager), typeof(BEventStepInfo));
            Build.Go("BFightManualCenter", root, typeof(BFightManualCenter), typeof(BFightManualInfo));

            GameObject sdk = Build.Go("SDKConnecter", root, typeof(SDKConnecter));
            Build.Go("BKAStorePayMangar", sdk.transform, typeof(BKAStorePayMangar));
            Build.Go("BKCScheduleAndroidMethod", sdk.transform, typeof(BKCScheduleAndroidMethod));
            GameObject ydmm = Build.Go("BKYdmmSDK", sdk.transform, typeof(BKYdmmSDK), typeof(MMPayBehaviour), typeof(BCYdmmInfo));
            ydmm.GetComponent<BCYdmmInfo>().Key = "Name";
            GameObject boards = Build.Go("BKALeaderBoardManager", sdk.transform, typeof(BKALeaderBoardManager));
            // One score object is built per leaderboard id, named "Board" plus the id. Each id
            // must appear in WebWindows.Boards: Array.Find returns null otherwise, and reading
            // .Name from that null throws.
            foreach (string id in new[] { SDKConnecter.CRankingLeaderBoardId, SDKConnecter.CCombatPointLeaderBoardId, SDKConnecter.CKillingCountLeaderBoardId })
            {
                BKALeaderBoardScoreMsgData board = Build.Add<BKALeaderBoardScoreMsgData>("Board" + id, boards.transform);
                board.LeaderBoardId = id;
                board.GameName = "DMX";
                board.ScoreTypeName = Array.Find(WebWindows.Boards, b => b.Id == id).Name;
                // These three page names also appear in the ICWebCenter function list below, where
                // each gets its own ICWebPage.
                board.WebScoreMsgListPage = "BoardList";
                board.WebUserScoreMsgPage = "BoardUser";
                board.WebUserCommitMsgPage = "Commit";
            }
            Build.Go("BLeaderBoardGiftInfo", sdk.transform, typeof(BLeaderBoardGiftInfo));

            GameObject web = Build.Go("ICWebCenter", root, typeof(ICWebCenter));
            // One ICWebPage is built per function, named "Page_" plus the function. For example,
            // "Shop" becomes "Page_Shop" with Function "Shop" and a URL of GamePlayer.ServerBase
            // followed by "/Shop".
            foreach (string function in new[] { "Commit", "PayRequest", "PayCheck", "PayFinish", "Shop", "LevelProgress", "BoardRequest", "BoardList", "BoardUser", "Active", "Actives" })
            {
                ICWebPage page = Build.Add<ICWebPage>("Page_" + function, web.transform);
                page.Function = function;
                page.URL = GamePlayer.ServerBase + "/" + function;
            }

            // The audio, message, notification and resource services also sit directly under
            // BBase, because services is the same transform as root.
            Transform services = root;
            Build.Go("UIWinMessageCenter", services, typeof(UIWinMessageCenter));
            GameObject speaker = Build.Go("ICSpeaker", services, typeof(ICSpeaker));
            Build.Go("ICSoundPlayer", speaker.transform, typeof(AudioSource), typeof(ICSoundPlayer));
            ICMusicPlayer music = Build.Add<ICMusicPlayer>("ICMusicPlayer", speaker.transform);
            // Reflection goes over every public field of ICMusicPlayer whose type is AudioSource.
            // Each such field gets a child object named after the field, with the clip
            // "Music/<field name>", looping on and no play on awake, and the new source is stored
            // back into that field. A new AudioSource field therefore gets its track with no other
            // change, as long as a clip exists at that path; Resources.Load gives null otherwise.
            foreach (System.Reflection.FieldInfo f in typeof(ICMusicPlayer).GetFields())
                if (f.FieldType == typeof(AudioSource))
                {
                    AudioSource src = Build.Add<AudioSource>(f.Name, music.transform);
                    src.clip = Resources.Load<AudioClip>("Music/" + f.Name);
                    src.loop = true;
                    src.playOnAwake = false;
                    f.SetValue(music, src);
                }
            GameObject listener = Build.Go("CSdkDataListener", services, typeof(CSdkDataListener));
            Build.Go("TalkingDataStatistics", listener.transform, typeof(TalkingDataStatistics)).GetComponent<TalkingDataStatistics>().CurSdkListenerType = SdkDataListener.EnDataType.TalkingData;
            Build.Go("CNotificationBehaviour", services, typeof(CNotificationBehaviour));
            Build.Go("BResourcesManager", services, typeof(BResourcesManager));
            GameObject dict = Build.Go("BCUnitDict", services, typeof(BCUnitDict));
            // One child object per unit-info type is placed under BCUnitDict, named after the
            // type.
            foreach (Type t in new[] { typeof(BCEnemyInfo), typeof(BCBossInfo), typeof(BCHeroInfo), typeof(BCUnlimitEnemyInfo), typeof(BCKillingEnemyInfo) })
                Build.Go(t.Name, dict.transform, t);
            // BCUnitDict's subtree goes through Tables and Link first. The BBase pass that follows
            // covers the whole tree again, BCUnitDict included, since BCUnitDict sits under root.
            Build.Tables(dict);
            Build.Link(dict);

            Build.Tables(bbase);
            Build.Link(bbase);
            // Level URLs are applied only after the BBase tree has been through Tables and Link.
            WebWindows.LevelUrls(bbase);
            return bbase;
        }
    }
}
