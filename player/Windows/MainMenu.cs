// sc_main's own parts: DTRoot's helpers (overlay, message boxes, web-link tip), the not-yet-open dialog, the UI
// effects, the main menu's plane showcase and the tower screen (DTUnlimitedLevel), as their prefabs would hold them.
using System;
using UnityEngine;
using UnityEngine.UI;
using NL.U3D.UI.WindowFram;

namespace Player
{
    /// <summary>
    /// Static builders that assemble the main scene's shared parts and two of its windows. Each
    /// prefab builder returns the component it sets inside the MakePrefab callback, so it returns
    /// null unless MakePrefab runs that callback before it returns.
    /// </summary>
    public static class MainMenu
    {
        /// <summary>DTRoot's overlay, message boxes and web-link tip; the not-yet-open dialog; the UI effects.</summary>
        public static void Helpers(DTRoot_MainScene root)
        {
            Transform t = root.transform;
            // The root's overlay is built under the root, and the Image is added to the same
            // GameObject so that DTOCC's OCC field points at that object's Image.
            root.OCC = Build.Ui<DTOCC>("OCC", t);
            root.OCC.OCC = root.OCC.gameObject.AddComponent<Image>();
            // The shared overlay starts inactive, so nothing is dimmed until some code switches it
            // on.
            root.OCC.gameObject.SetActive(false);
            // The two boxes differ only in the title branch of MessageBox: the untitled one gets
            // no TitlePanelGo or TitleTx from this builder, so those fields keep their defaults.
            root.Mod_MessageBox_Title = MessageBox("Mod_MessageBox_Title", true);
            root.Mod_MessageBox_Notitle = MessageBox("Mod_MessageBox_Notitle", false);
            root.Mod_WebLinkTip = WebLinkTip();
            // This must run after the OCC lines above, because NotYetOpen copies root.OCC into the
            // dialog; if the order were swapped, the dialog would get whatever OCC held before.
            root.NotYetOpen = NotYetOpen(root);
            // Both effects come from the same Effect builder and differ only in their prefab
            // names.
            root.Mod_UINormalEffect = Effect("Mod_UINormalEffect");
            root.Mod_UISpecialEffect = Effect("Mod_UISpecialEffect");
        }

        // A dialog's dim layer, switched by the box itself.
        static DTOCC BoxOCC(Transform parent)
        {
            // Unlike the root's overlay, this dim layer belongs to one box, is its first child,
            // and is not deactivated here.
            DTOCC occ = Build.Ui<DTOCC>("OCC", parent);
            occ.OCC = occ.gameObject.AddComponent<Image>();
            return occ;
        }

        // BUIRootMessageBox: its Awake wires the confirm and cancel buttons.
        static BUIRootMessageBox MessageBox(string name, bool title)
        {
            // box is assigned inside the callback and read after MakePrefab returns, which is why
            // it starts as null.
            BUIRootMessageBox box = null;
            EngineLoop.MakePrefab(name, go =>
            {
                // The RectTransform is added before any child is built, so the children are
                // parented under a UI rect.
                go.AddComponent<RectTransform>();
                box = go.AddComponent<BUIRootMessageBox>();
                Transform t = go.transform;
                box.OCC = BoxOCC(t);
                // Only a titled box gets TitlePanel, with TitleTx parented inside it, so hiding
                // the panel also hides the title text.
                if (title)
                {
                    box.TitlePanelGo = Build.Ui("TitlePanel", t);
                    box.TitleTx = Build.Text("TitleTx", box.TitlePanelGo.transform, "");
                }
                box.ContentTx = Build.Text("ContentTx", t, "");
                // The confirm and cancel buttons get a null handler here, so this builder adds no
                // listener to either.
                box.ConfirmBtn = Build.Button("ConfirmBtn", t, "确定", null);
                box.CancelPanelGo = Build.Ui("CancelPanel", t);
                // CancelBtn is parented under CancelPanelGo, so deactivating that panel hides the
                // cancel button with it.
                box.CancelBtn = Build.Button("CancelBtn", box.CancelPanelGo.transform, "取消", null);
            });
            return box;
        }

        /// <summary>
        /// This builds the web-link tip prefab. It has the same own-overlay layout as MessageBox
        /// but no title or cancel panel.
        /// </summary>
        static BUIRootWebLinkTip WebLinkTip()
        {
            BUIRootWebLinkTip tip = null;
            EngineLoop.MakePrefab("Mod_WebLinkTip", go =>
            {
                go.AddComponent<RectTransform>();
                tip = go.AddComponent<BUIRootWebLinkTip>();
                Transform t = go.transform;
                tip.OCC = BoxOCC(t);
                tip.ContentTx = Build.Text("ContentTx", t, "");
                // Unlike the message boxes, these buttons are wired here to the tip's own
                // handlers. This needs tip to exist already, which the AddComponent above ensures.
                tip.ConfirmBtn = Build.Button("ConfirmBtn", t, "确定", tip.OnClickConfirm);
                tip.CancelBtn = Build.Button("CancelBtn", t, "取消", tip.OnClickCancel);
            });
            return tip;
        }

        // A Dialog sits in the scene, hidden, and opens in place over the root's overlay.
        static DLNotYetOpen NotYetOpen(DTRoot root)
        {
            // This dialog is a plain scene object under the root rather than a MakePrefab prefab.
            DLNotYetOpen dialog = Build.Ui<DLNotYetOpen>("NotYetOpen", root.transform);
            // The dialog shares the root's single overlay instead of owning one, so root.OCC must
            // already be built when this runs.
            dialog.Occ = root.OCC;
            Build.Text("Tip", dialog.transform, "功能尚未开放");
            dialog.OnConfirmBtn = Build.Button("ConfirmBtn", dialog.transform, "确定", null);
            // The dialog is hidden right after it is built, so it stays out of view until opened.
            dialog.gameObject.SetActive(false);
            return dialog;
        }

        static BUIComEFF Effect(string name)
        {
            BUIComEFF eff = null;
            EngineLoop.MakePrefab(name, go =>
            {
                go.AddComponent<RectTransform>();
                eff = go.AddComponent<BUIComEFF>();
                // Each effect is built with an AliveTime of one second, and its ParticleSystem
                // sits on a child object named Particles.
                eff.AliveTime = 1f;
                eff.ParticleSys = Build.Ui<ParticleSystem>("Particles", go.transform);
            });
            return eff;
        }

        /// <summary>
        /// DTMain's plane showcase: DTMain clones it far off-screen; planes fly from From to Mount and leave to To.
        /// </summary>
        public static BUI_PlaneShower PlaneShower()
        {
            // No RectTransform is added, so the shower and its anchors use plain Transforms
            // positioned by localPosition.
            BUI_PlaneShower shower = null;
            EngineLoop.MakePrefab("Mod_PlaneShower", go =>
            {
                shower = go.AddComponent<BUI_PlaneShower>();
                shower.Mount = Build.Go("Mount", go.transform).transform;
                shower.From = Build.Go("From", go.transform).transform;
                // From sits 10 units below the shower's origin and To sits 10 units above it. A
                // plane enters from (0,-10,0) to Mount within EnterDuration (0.5 s) and leaves
                // toward (0,10,0) within ExitDuration (0.5 s).
                shower.From.localPosition = new Vector3(0, -10, 0);
                shower.To = Build.Go("To", go.transform).transform;
                shower.To.localPosition = new Vector3(0, 10, 0);
                shower.EnterDuration = 0.5f;
                shower.ExitDuration = 0.5f;
                shower.PlaneFrom = BBPlaneFrom.pfMy; // the main menu shows the player's own planes
                shower.OpenAP = false; // shown, not firing: the menu has no bullet pool or bounds
            });
            return shower;
        }

        /// <summary>The tower screen: restart floor, tries, fuel costs and one reward row per floor.</summary>
        public static DTUnlimitedLevel Unlimited()
        {
            // The row prefab is built once, before the window, and the window stores it as
            // Mod_UnlimitedLevelItemPrefab, its per-floor template.
            BUILevelDropReward_Unlimited row = UnlimitedRow();
            return MainScene.Window<DTUnlimitedLevel>("Mod_Unlimited", w =>
            {
                Transform t = w.transform;
                Build.Text("Title", t, "无尽之塔");
                w.ContinueChallengeFloorTex = Build.Text("ContinueChallengeFloorTex", t, "");
                w.TowerFightCountTex = Build.Text("TowerFightCountTex", t, "");
                w.CostFight01Tex = Build.Text("CostFight01Tex", t, "");
                w.CostFight20Tex = Build.Text("CostFight20Tex", t, "");
                w.ContentTf = Build.Ui("Content", t).transform;
                w.Mod_UnlimitedLevelItemPrefab = row;
                // The Challenge, Restart and Return buttons call the window's own methods
                // directly, and the window keeps no reference to them.
                Build.Button("GoButton", t, "Challenge", w.GO);
                Build.Button("RestartButton", t, "Restart", w.RestartChallenge);
                Build.Button("ReturnButton", t, "Return", w.Return);
                w.UnlimitedConfirmTipMod = Popup<BUIUnlimitedLevelConfirmTipModule>("ConfirmTip", t, (m, p) =>
                {
                    m.TipTex = Build.Text("TipTex", p, "");
                    Build.Button("ConfirmBtn", p, "确定", m.OnClickConfirmBtn);
                });
                w.UnlimitedLackFuelMod = Popup<BUIUnlimitedLevelLackFuelModule>("LackFuel", t, (m, p) =>
                {
                    // The lack-fuel text is fixed, so it is not stored on the module.
                    Build.Text("TipTex", p, "燃料不足");
                    Build.Button("YesBtn", p, "Yes", m.OnClickYesBtn);
                    Build.Button("NoBtn", p, "No", m.OnClickNoBtn);
                });
            });
        }

        // A pop-up module under its mask (the Image on its parent that BUIBaseModule.MaskPlane reads).
        static T Popup<T>(string name, Transform parent, Action<T, Transform> fill) where T : BUIBaseModule
        {
            // The mask is the module's parent, so the module's children end up two levels below
            // the window.
            GameObject mask = Build.Ui(name + "Mask", parent, typeof(Image));
            T m = Build.Ui<T>(name, mask.transform);
            // fill runs after the module is parented, so every child it builds lands inside the
            // module under its mask.
            fill(m, m.transform);
            return m;
        }

        // One reward row of the tower screen, with its reward tiles.
        static BUILevelDropReward_Unlimited UnlimitedRow()
        {
            // The tile prefab is built first because the row below stores it as
            // Mod_RewardItemPrefab.
            BUIComRewardItem tile = null;
            EngineLoop.MakePrefab("RewardItem", go =>
            {
                go.AddComponent<RectTransform>();
                tile = go.AddComponent<BUIComRewardItem>();
                tile.ItemIconImg = Build.Ui<Image>("ItemIconImg", go.transform);
                tile.ItemCountTx = Build.Text("ItemCountTx", go.transform, "");
                tile.HighLightGo = Build.Ui("HighLightGo", go.transform);
            });
            BUILevelDropReward_Unlimited row = null;
            EngineLoop.MakePrefab("UnlimitedLevelItem", go =>
            {
                go.AddComponent<RectTransform>();
                row = go.AddComponent<BUILevelDropReward_Unlimited>();
                Transform t = go.transform;
                row.TipTex = Build.Text("TipTex", t, "");
                row.ContentTf = Build.Ui("Content", t).transform;
                row.Mod_RewardItemPrefab = tile;
                // The button gets no label or handler from Build.Button; its visible pieces are
                // the ReceivingBtnText Image and the Label added below.
                Button get = Build.Button("ReceivingBtn", t, null, null);
                row.ReceivingGo = get.gameObject;
                row.ReceivingBtnText = Build.Ui<Image>("ReceivingBtnText", get.transform);
                Build.Text("Label", get.transform, "领取");
                // ReceivingGo and ReceivedSign are sibling objects, so either one can be shown or
                // hidden without affecting the other.
                row.ReceivedSign = Build.Ui("ReceivedSign", t);
                Build.Text("Label", row.ReceivedSign.transform, "已领取");
                // Both colors are fully opaque (alpha 255): TipUnlockClr is RGB 255,220,0 and
                // ReceivingLockTextClr is mid grey, 128 on each channel.
                row.TipUnlockClr = new Color32(255, 220, 0, 255);
                row.ReceivingLockTextClr = new Color32(128, 128, 128, 255);
            });
            return row;
        }
    }
}
