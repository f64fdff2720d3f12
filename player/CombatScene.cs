// sc_combat: the battle scene as the Unity scene would hold it (center, spawn points, bounds, pools, camera, the
// world-space UI with DTRoot_CombatScene and its window prefabs, the resurgence dialog).
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using NL.U3D.UI.WindowFram;

namespace Player
{
    /// <summary>
    /// Inside this class the method named Build hides the Player.Build class, so that class is
    /// always written in full as Player.Build.
    /// </summary>
    public static class CombatScene
    {
        /// <summary>The scene, its prefabs and the project's physics settings (enemy shots pass through enemies).</summary>
        public static void Register()
        {
            // The scene builder runs the default center build with no battle additions and passes
            // the returned root to Guide.Build.
            EngineLoop.RegisterScene("sc_combat", () => Guide.Build(Build<BGCenter_Normal>(null)));
            // Combat prefabs are registered once, together with the scene, and not on each scene
            // build.
            CombatPrefabs.Register();
            // Any two colliders on layer 8 never touch; CombatPrefabs.Enemy puts every part of an
            // enemy on that layer.
            Physics2D.IgnoreLayerCollision(CombatPrefabs.EnemyLayer, CombatPrefabs.EnemyLayer);
        }

        /// <summary>
        /// The same build as the registered scene, but without Guide and without returning the
        /// root.
        /// </summary>
        public static void Build() { Build<BGCenter_Normal>(null); }

        /// <summary>
        /// The parts every combat scene holds, around the given center; battle adds to the battle window. The world: the
        /// camera shows 7.2 x 12.8 units around the origin; the UI lives at x = 900 (the code's offset).
        /// </summary>
        public static DTRoot_CombatScene Build<TCenter>(Action<DTBattle> battle) where TCenter : BGCenter
        {
            // Orthographic size 6.4 is half the view height, so the view is 12.8 units tall; on a
            // 9:16 screen the width is 12.8 × 9/16 = 7.2. z -10 keeps the camera in front of
            // objects at z 0.
            Camera cam = Player.Build.Add<Camera>("Main Camera", null);
            cam.tag = "MainCamera";
            cam.orthographic = true;
            cam.orthographicSize = 6.4f;
            cam.transform.position = new Vector3(0f, 0f, -10f);

            // TCenter chooses the center type; the player, drop manager, appraisal and the first
            // bound are children of it.
            GameObject center = Player.Build.Go("BGCenter", null, typeof(TCenter));
            BGPlayer player = Player.Build.Add<BGPlayer>("PLAYER", center.transform);
            // FightAt sits at y -5, which is 1.4 units above the view's bottom edge at -6.4.
            player.FightAt = Player.Build.Go("FightAt", player.transform).transform;
            player.FightAt.position = new Vector3(0f, -5f, 0f);
            player.FightOnDist = 1.5f;
            Player.Build.Add<BGDropMan>("BGDropMan", center.transform);
            Player.Build.Add<BGAppraise>("BGAppraise", center.transform);
            // Rect is x, y, width, height, so (-3.6, -6.4, 7.2, 12.8) matches the camera view.
            // BUBound (12 × 19) reaches 2.4 past each side and 3.1 above and below. BBBound (9 ×
            // 15) reaches 0.9 and 1.1. Only this first bound is parented to the center.
            Bound<BPBound>("Bound", center.transform, new Rect(-3.6f, -6.4f, 7.2f, 12.8f));
            Bound<BUBound>("BUBound", null, new Rect(-6f, -9.5f, 12f, 19f));
            Bound<BGBound>("BGBound", null, new Rect(-3.6f, -6.4f, 7.2f, 12.8f));
            Bound<BBBound>("BBBound", null, new Rect(-4.5f, -7.5f, 9f, 15f));

            // Spawn points named by the level files' "born" column; units face down the screen.
            GameObject hatchMan = Player.Build.Go("BGHatchMan", null, typeof(BGHatchMan));
            // Ids "1" to "5" sit at x -2 to 2 and y 7.5, 1.1 above the top edge: i = 0 gives "1"
            // at (-2, 7.5). "9" sits at (0, 8.5). Both rows fall inside BUBound, whose top is 9.5.
            float[] xs = { -2f, -1f, 0f, 1f, 2f };
            for (int i = 0; i < xs.Length; i++) Hatch(hatchMan.transform, (i + 1).ToString(), new Vector3(xs[i], 7.5f, 0f));
            Hatch(hatchMan.transform, "9", new Vector3(0f, 8.5f, 0f));

            // The pool manager and BGOCC sit at the scene root; BGOCC gets a BGLevelOCC child as
            // Prepare.
            Player.Build.Go("BPoolMan", null, typeof(BPoolMan));
            BGOCC occ = Player.Build.Add<BGOCC>("BGOCC", null);
            occ.Prepare = Player.Build.Add<BGLevelOCC>("Prepare", occ.transform);

            // The scene's EventSystem object, separate from the UI canvas.
            Player.Build.Go("EventSystem", null, typeof(EventSystem));
            // Build.Canvas sizes the canvas to the screen in pixels; the canvas is then moved to x
            // 900.
            Canvas canvas = Player.Build.Canvas("Canvas");
            canvas.transform.position = new Vector3(900f, 0f, 0f);
            DTRoot_CombatScene root = Player.Build.Ui<DTRoot_CombatScene>("DTRoot_CombatScene", canvas.transform);
            // UseV2 is set before the window prefabs; each window below is built once, here, and
            // assigned to its field.
            root.UseV2 = true;
            root.Mod_Ready = CombatWindows.Ready();
            // The battle callback goes into CombatWindows.Battle, which runs it after the standard
            // battle parts.
            root.Mod_Battle = CombatWindows.Battle(battle);
            root.Mod_Settle = CombatWindows.Settle();
            // The three result windows are bare windows with only a title text; Mod_GamOCC has no
            // content (null setup).
            root.Mod_Reward = MainScene.Window<DTReward>("Mod_Reward", w => Player.Build.Text("Title", w.transform, "Rewards"));
            root.Mod_GameFailed = MainScene.Window<DTGameFailed>("Mod_GameFailed", w => Player.Build.Text("Title", w.transform, "Defeated"));
            root.Mod_GameSuccess = MainScene.Window<DTGameSuccess>("Mod_GameSuccess", w => Player.Build.Text("Title", w.transform, "Victory"));
            root.Mod_GamOCC = MainScene.Window<DeskTop>("Mod_GamOCC", null);
            root.Mod_Fail = CombatWindows.Fail();
            // Resurgence is built as a hidden child of root, not as a prefab.
            root.Resurgence = CombatWindows.Resurgence(root.transform);

            // The shield timer display sits directly under the canvas, with a Filled image child.
            SkillShieldTimeShow shieldTime = Player.Build.Ui<SkillShieldTimeShow>("SkillShieldTime", canvas.transform);
            shieldTime.image = Player.Build.Ui<Image>("Fill", shieldTime.transform);
            shieldTime.image.type = Image.Type.Filled;
            // The boss warning is the last part built.
            Warning(canvas.transform);
            return root;
        }

        /// <summary>
        /// T must derive from BPBound so that the Bound field is shared; a null parent leaves the
        /// object at the scene root.
        /// </summary>
        static void Bound<T>(string name, Transform parent, Rect rect) where T : BPBound
        {
            T b = Player.Build.Add<T>(name, parent);
            b.Bound = rect;
        }

        /// <summary>
        /// The id is both the object's name and its ID field; the 180° turn about z makes the
        /// point's local up face world down.
        /// </summary>
        static void Hatch(Transform man, string id, Vector3 at)
        {
            BGLevelHatch h = Player.Build.Add<BGLevelHatch>(id, man);
            h.ID = id;
            h.transform.position = at;
            h.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
        }

        // The boss warning: two bands that slide across and a blinking WARNING.
        static void Warning(Transform canvas)
        {
            // The bands, strips and back are empty UI objects held by the manager; the WARNING
            // text starts inactive.
            BGUIWarningMannager w = Player.Build.Ui<BGUIWarningMannager>("BossWarning", canvas);
            w.Up = Player.Build.Ui("BandUp", w.transform).transform;
            w.Down = Player.Build.Ui("BandDown", w.transform).transform;
            w.warnings = Player.Build.Ui("Back", w.transform).transform;
            w.WarnsSmallUp = Player.Build.Ui("StripUp", w.transform).transform;
            w.WarnsSmallDown = Player.Build.Ui("StripDown", w.transform).transform;
            w.WarningsPlay = Player.Build.Text("WarningText", w.transform, "WARNING").transform;
            w.WarningsPlay.gameObject.SetActive(false);
        }
    }

    // The window prefabs of DTRoot_CombatScene and the resurgence dialog, with the buttons the inspector wired.
    public static class CombatWindows
    {
        /// <summary>
        /// Short forms of the Player.Build helpers, so the window builders stay readable.
        /// </summary>
        static Text Text(string name, Transform parent, string text) { return Player.Build.Text(name, parent, text); }
        static Transform Ui(string name, Transform parent) { return Player.Build.Ui(name, parent).transform; }

        static BUIRockNum_Text Num(string name, Transform parent)
        {
            // The Text is added with the object, and the number component is added after it on the
            // same object.
            GameObject go = Player.Build.Ui(name, parent, typeof(Text));
            return go.AddComponent<BUIRockNum_Text>();
        }
        static BUIRockText RockText(string name, Transform parent)
        {
            // Control is set directly to the Text on the same object.
            BUIRockText r = Player.Build.Ui(name, parent, typeof(Text)).AddComponent<BUIRockText>();
            r.Control = r.GetComponent<Text>();
            return r;
        }

        // Mod_Ready: the plane on show (next/prev), its stats, skill charges to buy with coins, and GO.
        public static DTReady Ready()
        {
            return MainScene.Window<DTReady>("Mod_Ready", w =>
            {
                Transform t = w.transform;
                w.Title = Text("Title", t, "Ready");
                w.StarCounter = Num("Stars", t);
                w.PlaneFloat = Ui("PlaneFloat", t);
                // The plane info block holds rock-text and number fields for name, ATT and HP; the
                // CRT and level texts start empty.
                BUIComPlaneCombatInfo info = Player.Build.Ui<BUIComPlaneCombatInfo>("PlaneInfo", t);
                info.Name = RockText("PlaneName", info.transform);
                info.ATT = Num("ATT", info.transform);
                info.HP = Num("HP", info.transform);
                info.CRT = Text("CRT", info.transform, "");
                info.ATTLV = Text("ATTLV", info.transform, "");
                info.HPLV = Text("HPLV", info.transform, "");
                info.CRTLV = Text("CRTLV", info.transform, "");
                w.PlaneInfo = info;
                w.Mod_PlaneShower = Shower();

                // The price labels show the text "500", "800" and "300", and the counts start
                // empty; each buy button's OnClick calls the matching UISkillCountAdd method.
                UISkillCountAdd buy = Player.Build.Ui<UISkillCountAdd>("SkillShop", t);
                buy.bombBuyNeed = Text("BombPrice", buy.transform, "500");
                buy.laserBuyNeed = Text("LaserPrice", buy.transform, "800");
                buy.shieldBuyNeed = Text("ShieldPrice", buy.transform, "300");
                buy.bombCount = Text("BombCount", buy.transform, "");
                buy.laserCount = Text("LaserCount", buy.transform, "");
                buy.shieldCount = Text("ShieldCount", buy.transform, "");
                Player.Build.Button("BuyBombButton", buy.transform, "Bomb +1", buy.BombCountAdd);
                Player.Build.Button("BuyLaserButton", buy.transform, "Laser +1", buy.LaserCountAdd);
                Player.Build.Button("BuyShieldButton", buy.transform, "Shield +1", buy.ShieldCountAdd);

                // Prev, next and GO are wired to the window's own methods.
                Player.Build.Button("PrevButton", t, "<", w.OnPlaneShowPrev);
                Player.Build.Button("NextButton", t, ">", w.OnPlaneShowNext);
                Player.Build.Button("GOButton", t, "GO", w.OnGOGOGO);
            });
        }

        // The plane showcase: planes fly in from below to the mount and leave upward (far off screen, at y 9999).
        static BUI_PlaneShower Shower()
        {
            // From sits 8 below the mount and To 8 above it; entering takes 0.6 s and leaving
            // takes 0.4 s.
            return EngineLoop.MakePrefab("PlaneShower", go =>
            {
                BUI_PlaneShower s = go.AddComponent<BUI_PlaneShower>();
                s.Mount = Player.Build.Go("Mount", go.transform).transform;
                s.From = Player.Build.Go("From", go.transform).transform;
                s.From.localPosition = new Vector3(0f, -8f, 0f);
                s.To = Player.Build.Go("To", go.transform).transform;
                s.To.localPosition = new Vector3(0f, 8f, 0f);
                s.EnterDuration = 0.6f;
                s.ExitDuration = 0.4f;
                s.TwowayUsed = true;
            }).GetComponent<BUI_PlaneShower>();
        }

        // Mod_Battle: HP and energy bars, score, kills, stars, treasure; skill buttons; the pause menu.
        public static DTBattle Battle(Action<DTBattle> extra = null)
        {
            return MainScene.Window<DTBattle>("Mod_Battle", w =>
            {
                Transform t = w.transform;
                // Fill builds each bar with its image and links its fields.
                w.HpFill = Fill<BUIComFillHp>("HP", t);
                w.EnergyFill = Fill<BUIComFillEnergy>("Energy", t);
                // PowerFrame is an empty child of the energy bar and starts inactive.
                w.EnergyFill.PowerFrame = Player.Build.Ui("PowerFrame", w.EnergyFill.transform);
                w.EnergyFill.PowerFrame.SetActive(false);
                w.ScoreText = Num("Score", t);
                w.EnemyKill = Num("Kills", t);
                w.StarCount = Num("Stars", t);
                w.GiftCountCur = Num("Treasure", t);
                w.GiftCountMax = Num("TreasureGoal", t);

                UISkillUse skills = Player.Build.Ui<UISkillUse>("Skills", t);
                // A null label means the button gets no Text child; a "Count" text is then added
                // under each skill button.
                skills.bomb = Player.Build.Button("BombButton", skills.transform, null, skills.BombUse).gameObject;
                skills.laser = Player.Build.Button("LaserButton", skills.transform, null, skills.LaserUse).gameObject;
                skills.shield = Player.Build.Button("ShieldButton", skills.transform, null, skills.ShieldUse).gameObject;
                skills.bombCount = Text("Count", skills.bomb.transform, "");
                skills.laserCount = Text("Count", skills.laser.transform, "");
                skills.shieldCount = Text("Count", skills.shield.transform, "");

                // The pause buttons get no listener (null onClick) and are only handed to the
                // manager; the panel starts at scale zero and the menu starts inactive.
                BGPauseMannager pause = Player.Build.Ui<BGPauseMannager>("Pause", t);
                pause.PauseBtn = Player.Build.Button("PauseButton", pause.transform, "Pause", null);
                pause.PausaeBackOCC = Ui("PauseMenu", pause.transform);
                pause.PauseIM = Ui("PausePanel", pause.PausaeBackOCC);
                pause.PauseIM.localScale = Vector3.zero;
                pause.ReturnGameBtn = Player.Build.Button("ResumeButton", pause.PauseIM, "Resume", null);
                pause.ExitGameBtn = Player.Build.Button("QuitButton", pause.PauseIM, "Quit", null);
                pause.PausaeBackOCC.gameObject.SetActive(false);
                // The extra callback runs last, so it sees the complete battle window.
                extra?.Invoke(w);
            });
        }

        static T Fill<T>(string name, Transform parent) where T : BUIComFillSingle
        {
            // The Bar child holds a BUIComFillImage and its Filled Image on the same object. Link
            // then sets each unset component field on the fill and the bar to a component found at
            // or below that object, e.g. a BUIComFillImage field on the fill would get the Bar.
            T fill = Player.Build.Ui<T>(name, parent);
            BUIComFillImage image = Player.Build.Ui<BUIComFillImage>("Bar", fill.transform);
            image.FillImage = image.gameObject.AddComponent<Image>();
            image.FillImage.type = Image.Type.Filled;
            Player.Build.Link(fill.gameObject);
            return fill;
        }

        // Mod_Settle: level name, the score rows one after another, the three reward groups, and Continue.
        public static BUISettleWindow Settle()
        {
            // One item prefab, shared by all three reward lists.
            BUISettleItem item = SettleItem();
            return MainScene.Window<BUISettleWindow>("Mod_Settle", w =>
            {
                Transform t = w.transform;
                w.TXLevelName = RockText("LevelName", t);
                w.TXBaseScore = Text("BaseScore", t, "");
                w.ScoreKill = ScoreRow("KillRate", t, "Enemies killed (%)");
                w.ScoreHurt = ScoreRow("NoDamage", t, "Health kept (%)");
                w.ScoreAddi = ScoreRow("Treasure", t, "Treasure ships");
                // The treasure goal text is nested inside the treasure row.
                w.Text_MaxMB = Text("TreasureGoal", w.ScoreAddi.transform, "");
                w.ScoreStar = ScoreRow("StarsPicked", t, "Stars picked");
                w.AimScore = ScoreRow("TargetScore", t, "Target score");
                w.FinallyScore = ScoreRow("FinalScore", t, "Final score");
                w.LevelRWD = Ui("LevelReward", t);
                w.ScoreRWD = Ui("ScoreReward", t);
                w.ArchRWD = Ui("AchievementReward", t);
                // Each reward group gets its own Items list under it.
                w.LevelDropReward = DropList(w.LevelRWD, item);
                w.ScoreDropReward = DropList(w.ScoreRWD, item);
                w.ArchDropReward = DropList(w.ArchRWD, item);
                w.ScoreFailImage = Player.Build.Ui<Image>("NotReached", w.ScoreRWD);
                w.ScoreFinishImage = Player.Build.Ui<Image>("AlreadyClaimed", w.ScoreRWD);
                w.ArchFailImage = Player.Build.Ui<Image>("NotReached", w.ArchRWD);
                w.ArchFinishImage = Player.Build.Ui<Image>("AlreadyClaimed", w.ArchRWD);
                // The four status images start hidden.
                foreach (Image i in new[] { w.ScoreFailImage, w.ScoreFinishImage, w.ArchFailImage, w.ArchFinishImage }) i.gameObject.SetActive(false);
                w.Button = Player.Build.Button("ContinueButton", t, "Continue", w.OnClick).gameObject;
            });
        }

        static DTComSoreItem ScoreRow(string name, Transform parent, string label)
        {
            // Each row carries a LayoutElement; its label is stored as a GameObject and its value
            // as a number component.
            DTComSoreItem row = Player.Build.Ui(name, parent, typeof(LayoutElement)).AddComponent<DTComSoreItem>();
            row.SoreName = Text("Label", row.transform, label).gameObject;
            row.Score = Num("Value", row.transform);
            return row;
        }

        public static BUISettleDropCom DropList(Transform parent, BUISettleItem item)
        {
            BUISettleDropCom list = Player.Build.Ui<BUISettleDropCom>("Items", parent);
            // ContentRt is the list's own RectTransform; the cast holds because Build.Ui adds a
            // RectTransform before anything else.
            list.ContentRt = (RectTransform)list.transform;
            list.Mod_ItemPrefab = item;
            return list;
        }

        // One reward entry: the item's icon and count.
        public static BUISettleItem SettleItem()
        {
            return EngineLoop.MakePrefab("Item", go =>
            {
                // The prefab object gets a RectTransform first, so the UI children from Build.Ui
                // sit under a UI object.
                go.AddComponent<RectTransform>();
                BUISettleItem i = go.AddComponent<BUISettleItem>();
                i.ItemIconImg = Player.Build.Ui<Image>("Icon", go.transform);
                i.ItemCountTx = Text("Count", go.transform, "");
            }).GetComponent<BUISettleItem>();
        }

        // Mod_Fail: retry, return to the map, go to the hangar, or the paid full enhance.
        public static DTFail Fail()
        {
            return MainScene.Window<DTFail>("Mod_Fail", w =>
            {
                Transform t = w.transform;
                // The title is not stored in any field.
                Text("Title", t, "Mission failed");
                Player.Build.Button("RestartButton", t, "Retry", w.OnRestartBt);
                Player.Build.Button("ReturnButton", t, "Return", w.OnReturnBt);
                Player.Build.Button("HangarButton", t, "Hangar", w.OnJumpHangarWindow);
                Button enhance = Player.Build.Button("UltraEnhanceButton", t, "Full enhance", w.OnUltraEnhanceFighter);
                // The diamond cost text is a child of the enhance button.
                w.UltraEnhanceDiamCostTex = Text("Cost", enhance.transform, "");
            });
        }

        // The revive offer (a scene dialog, closed until the hero dies): item 900 for real money, a 10 s countdown.
        public static DLResurgence Resurgence(Transform root)
        {
            // The dialog is created inactive under root, before any of its parts are added.
            GameObject go = Player.Build.Ui("Resurgence", root);
            go.SetActive(false);
            DLResurgence d = go.AddComponent<DLResurgence>();
            d.TxResurgenDesc = Text("Desc", go.transform, "");
            d.TxTickTime = Text("Countdown", go.transform, "");
            d.TxChanceTime = Text("Chances", go.transform, "");
            d.TxDiamCost = Text("Cost", go.transform, "");
            d.ResurgenceDescMsg = "Revive and continue the fight?";
            // The item string "900=1" and the description text are set as plain values.
            d.ResurgenceItemMsg = "900=1";
            d.Content = Ui("Items", go.transform);
            // This is its own item prefab, separate from the one the Settle window uses.
            d.Mod_Item = SettleItem();
            // Revive and cancel get no listener here; DLResurgence only receives the references.
            d.ResurgenceBtn = Player.Build.Button("ReviveButton", go.transform, "Revive", null);
            d.CancelBtn = Player.Build.Button("CancelButton", go.transform, "Give up", null);
            return d;
        }
    }
}

