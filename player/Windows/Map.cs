// Mod_Map: the level-select window prefab (BUIMap with UIMapManager), its modules and level buttons, wired as the inspector would.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Builds the level-select window and its sub-modules. Child names, counts and order come from
    /// the Chapters table, and star levels are recognised by ids above 20000.
    /// </summary>
    public static class MapWindow
    {
        /// <summary>Levels per chapter page, in child order: normal buttons number 1, 2, 3 ... and star buttons 20001 ... across pages.</summary>
        static readonly int[][] Chapters = { new[] { 1, 2, 3, 4, 5, 20001 }, new[] { 6, 7, 8, 9, 10 } };

        public static BUIMap Build()
        {
            // One reward-item prefab is built before the window and then shared by both reward
            // lists of the level panel.
            BUIMapRewardItem rewardItem = RewardItem();
            return MainScene.Window<BUIMap>("Mod_Map", map =>
            {
                Transform t = map.transform;
                // The manager and the window point at each other: manager.win is set here and
                // map.manager two lines below. Code that walks from either side needs both links.
                UIMapManager manager = map.gameObject.AddComponent<UIMapManager>();
                manager.win = map;
                manager.unitGroup = Player.Build.Ui("UnitGroup", t);
                map.manager = manager;
                Player.Build.Button("MapReturnButton", t, "Return", map.OpenDTMain);
                // Each module builder parents its module under the window's transform, so sibling
                // order follows the order of these calls.
                map.ChapterPageMod = ChapterPages(t);
                SelectChapter(t, map);
                map.LevelInfoMod = LevelInfo(t, map, rewardItem);
                map.BonusLevelMod = BonusLevel(t);
                // For popups whose text is fixed here, the returned Text is discarded with out _.
                map.ConfirmMopupMod = Popup<BUIMapConfirmMopupMod>("ConfirmMopupMod", t, "Use 1 sweep ticket to sweep this level?", out Text _);
                Wired<BUIMapConfirmMopupModYesBtn>("MopupYesButton", map.ConfirmMopupMod.transform, "Yes", map.ConfirmMopupMod.OnClickYesBtn);
                Wired<BUIMapConfirmMopupModNoBtn>("MopupNoButton", map.ConfirmMopupMod.transform, "No", map.ConfirmMopupMod.OnClickNoBtn);
                map.LackMopupTicketMod = Popup<BUIMapLackMopupTicketMod>("LackMopupTicketMod", t, "Not enough sweep tickets. Go to the store?", out Text _);
                // These two buttons get a null handler, so Wired attaches their components but
                // adds no click listener.
                Wired<BUIMapLackMopupTicketModYesBtn>("LackTicketYesButton", map.LackMopupTicketMod.transform, "Yes", null);
                Wired<BUIMapLackMopupTicketModNoBtn>("LackTicketNoButton", map.LackMopupTicketMod.transform, "No", null);
                // PopupTipMod is built with null text, which Popup turns into an empty string. Its
                // Text is kept and assigned to TipTex, unlike the other popups.
                map.PopupTipMod = Popup<BUIMapPopupTipMod>("PopupTipMod", t, null, out Text tip);
                map.PopupTipMod.TipTex = tip;
                Wired<BUIMapPopTipModYesBtn>("TipConfirmButton", map.PopupTipMod.transform, "OK", map.PopupTipMod.OnClickConfirmBtn);
                map.ConfirmBonusMod = Popup<BUIMapConfirmBonusMod>("ConfirmBonusMod", t, "Enter the bonus level?", out Text _);
                Wired<BUIMapConfirmBonusModYesBtn>("BonusYesButton", map.ConfirmBonusMod.transform, "Yes", map.ConfirmBonusMod.OnClickYesBtn);
                Wired<BUIMapConfirmBonusModNoBtn>("BonusNoButton", map.ConfirmBonusMod.transform, "No", map.ConfirmBonusMod.OnClickNoBtn);
            });
        }

        /// <summary>A button carrying the component T, its OnClick wired (by the inspector) to onClick when given.</summary>
        static T Wired<T>(string name, Transform parent, string label, UnityAction onClick) where T : Component
        {
            // The component is added after Build.Button returns, so it lives on the same
            // GameObject as the Button and its listener.
            Button b = Player.Build.Button(name, parent, label, onClick);
            return b.gameObject.AddComponent<T>();
        }

        static T Popup<T>(string name, Transform parent, string text, out Text tip) where T : BUIBaseModule
        {
            T m = Player.Build.Ui<T>(name, parent);
            // A null text becomes an empty string, so the label is always created, even when
            // blank.
            tip = Player.Build.Text("TipText", m.transform, text ?? "");
            return m;
        }

        // The chapter pages, each holding its level buttons (BUIMapNorLevelBtn, BUIMapStarLevelBtn).
        static BUIMapChapterPageMod ChapterPages(Transform parent)
        {
            // The module records its own transform as UIMapTransform.
            BUIMapChapterPageMod mod = Player.Build.Ui<BUIMapChapterPageMod>("ChapterPageMod", parent);
            mod.UIMapTransform = mod.transform;
            // Chapter pages are named from 1, so Chapters[0] becomes Chapter1Page. Their level
            // buttons appear in the same order as the ids in the table.
            for (int c = 0; c < Chapters.Length; c++)
            {
                Transform page = Player.Build.Ui<BUIMapChapterPageCom>("Chapter" + (c + 1) + "Page", mod.transform).transform;
                foreach (int id in Chapters[c])
                {
                    // Ids above 20000 are star levels named by their offset, and the rest are
                    // named by id. For example, 20001 gives StarLevel1 and 3 gives Level3.
                    Button b = Player.Build.Button(id > 20000 ? "StarLevel" + (id - 20000) : "Level" + id, page, null, null);
                    BUIMapBaseLevelBtn btn;
                    // The same threshold as the name chooses the component, so a button's name and
                    // its type always agree.
                    if (id > 20000)
                    {
                        BUIMapStarLevelBtn star = b.gameObject.AddComponent<BUIMapStarLevelBtn>();
                        Player.Build.Text("Label", b.transform, "Star " + (id - 20000));
                        star.ActiveFlagAnim = Player.Build.Ui<BUIAnim_ContinuousRotate>("ActiveFlag", b.transform);
                        btn = star;
                    }
                    else
                    {
                        BUIMapNorLevelBtn nor = b.gameObject.AddComponent<BUIMapNorLevelBtn>();
                        nor.LevelIDTx = Player.Build.Text("LevelIDTx", b.transform, "");
                        nor.LevelStar = Player.Build.Ui<BUIMapLevelStar>("LevelStar", b.transform);
                        nor.LevelStar.stars = new List<Image>();
                        // Exactly three star Images are added, named Star1 to Star3, in list
                        // order.
                        for (int s = 1; s <= 3; s++) nor.LevelStar.stars.Add(Player.Build.Ui<Image>("Star" + s, nor.LevelStar.transform));
                        nor.HighestFlag = Player.Build.Ui("HighestFlag", b.transform);
                        btn = nor;
                    }
                    // The fields common to both kinds are set through the base type after the
                    // branch, so each button gets LevelBtn and SelectedFlag however it was built.
                    btn.LevelBtn = b;
                    btn.SelectedFlag = Player.Build.Ui("SelectedFlag", b.transform);
                    // The listener is the level button's own OnClick, added after LevelBtn is set.
                    b.onClick.AddListener(btn.OnClick);
                }
            }
            return mod;
        }

        // The chapter list: a show/hide button and one toggle a chapter, last chapter first (ids count down).
        static void SelectChapter(Transform parent, BUIMap map)
        {
            BUIMapSelectChapterMod mod = Player.Build.Ui<BUIMapSelectChapterMod>("SelectChapterMod", parent);
            mod.m_ParentWindow = map;
            // Wired returns the added component, so its parent module is assigned on the same
            // line.
            Wired<BUIMapShowChapterListBtn>("ChapterListButton", mod.transform, "Chapters", null).m_ParentModule = mod;
            ToggleGroup group = Player.Build.Ui<ToggleGroup>("ChapterToggles", mod.transform);
            // The loop counts down, so with two chapters Chapter2Toggle is created first and
            // Chapter1Toggle ends up as the last child.
            for (int c = Chapters.Length; c >= 1; c--)
            {
                GameObject go = Player.Build.Ui("Chapter" + c + "Toggle", group.transform, typeof(Image), typeof(Toggle));
                Toggle toggle = go.GetComponent<Toggle>();
                // Only chapter 1's toggle starts on; each toggle is then placed in the shared
                // group.
                toggle.isOn = c == 1;
                toggle.group = group;
                BUIMapChapterTge tge = go.AddComponent<BUIMapChapterTge>();
                tge.m_ParentModule = mod;
                tge.ChapterNameTx = Player.Build.Text("ChapterNameTx", go.transform, "");
                tge.ChapterStarTx = Player.Build.Text("ChapterStarTx", go.transform, "");
                // ChapterImg is the toggle's own Image, created by Build.Ui with the Image and
                // Toggle types.
                tge.ChapterImg = go.GetComponent<Image>();
                tge.SelectedFlagGo = Player.Build.Ui("SelectedFlag", go.transform);
            }
        }

        // The level info panel: name, state, battle power, star conditions, attempts, tickets, rewards; fight and sweep buttons.
        static BUIMapLevelInfoMod LevelInfo(Transform parent, BUIMap map, BUIMapRewardItem rewardItem)
        {
            BUIMapLevelInfoMod mod = Player.Build.Ui<BUIMapLevelInfoMod>("LevelInfoMod", parent);
            Transform t = mod.transform;
            mod.levelNameTx = Player.Build.Text("LevelNameTx", t, "");
            mod.LevelStateTx = Player.Build.Text("LevelStateTx", t, "");
            Player.Build.Text("CombatPointLabel", t, "Battle power");
            mod.combatPointTx = Player.Build.Text("CombatPointTx", t, "");
            // Both arrays hold three entries, one per star condition. Each Desc text is a child of
            // its own stamp, so the texts share the name Desc under different parents.
            mod.stamps = new Image[3];
            mod.descs = new Text[3];
            for (int i = 0; i < 3; i++)
            {
                mod.stamps[i] = Player.Build.Ui<Image>("Stamp" + (i + 1), t);
                mod.descs[i] = Player.Build.Text("Desc", mod.stamps[i].transform, "");
            }
            mod.FightCountTex = Player.Build.Text("FightCountTex", t, "");
            mod.MopupCountTex = Player.Build.Text("MopupCountTex", t, "");
            Player.Build.Text("RewardLabel", t, "Rewards");
            // The cast throws InvalidCastException if Build.Ui's object has a plain Transform
            // rather than a RectTransform.
            mod.RewardContent = (RectTransform)Player.Build.Ui("RewardContent", t).transform;
            Player.Build.Text("AchieveLabel", t, "Achievement rewards");
            mod.AchieveContent = (RectTransform)Player.Build.Ui("AchieveContent", t).transform;
            // Both lists use the same prefab, so a change to RewardItem affects rewards and
            // achievements alike.
            mod.Mod_RewardItemPrefab = rewardItem;
            mod.Mod_AchieveItemPrefab = rewardItem;
            // The fight button calls the window's JumpCombatScene rather than a module method, and
            // no reference to it is kept.
            Player.Build.Button("FightButton", t, "Fight", map.JumpCombatScene);
            mod.MopupBtn = Player.Build.Button("MopupButton", t, "Sweep", map.OnClickMopupBtn);
            Player.Build.Button("LevelInfoCloseButton", t, "Close", mod.OnClickClose);
            return mod;
        }

        // The bonus level entry: level, progress text and bar, the intro button that opens the confirm dialog.
        static BUIMapBonusLevelMod BonusLevel(Transform parent)
        {
            BUIMapBonusLevelMod mod = Player.Build.Ui<BUIMapBonusLevelMod>("BonusLevelMod", parent);
            Transform t = mod.transform;
            mod.BonusLevelTx = Player.Build.Text("BonusLevelTx", t, "");
            mod.BonusLevelProgress = Player.Build.Text("BonusLevelProgress", t, "");
            mod.BonusLevelImg = Player.Build.Ui<Image>("BonusLevelImg", t);
            // The intro button gets a null handler. BonusLevelImg is looked up on its own
            // GameObject, so it is null if that object has no Image.
            BUIMapBonusLevelIntroBtn intro = Wired<BUIMapBonusLevelIntroBtn>("BonusLevelButton", t, "Bonus level", null);
            intro.BonusLevelImg = intro.GetComponent<Image>();
            intro.ActiveFlagGo = Player.Build.Ui("ActiveFlag", intro.transform);
            BUIMapBonusLevelProgressCom progress = Player.Build.Ui<BUIMapBonusLevelProgressCom>("BonusProgress", t);
            Image fill = Player.Build.Ui<Image>("Fill", progress.transform);
            // The Filled type is what makes an Image's fillAmount change how much of it is drawn,
            // so the progress bar needs it.
            fill.type = Image.Type.Filled;
            progress.ProgressImg = fill.gameObject.AddComponent<BUIComFillImage>();
            // The fill component and the Image it drives sit on the same GameObject.
            progress.ProgressImg.FillImage = fill;
            return mod;
        }

        // One entry of the level panel's reward lists (instantiated per item).
        static BUIMapRewardItem RewardItem()
        {
            // item is assigned inside the callback and returned afterwards, as in the other prefab
            // builders.
            BUIMapRewardItem item = null;
            EngineLoop.MakePrefab("RewardItem", go =>
            {
                go.AddComponent<RectTransform>();
                item = go.AddComponent<BUIMapRewardItem>();
                item.ItemIconImg = Player.Build.Ui<Image>("Icon", go.transform);
                item.ItemCountTex = Player.Build.Text("Count", go.transform, "");
            });
            return item;
        }
    }
}
