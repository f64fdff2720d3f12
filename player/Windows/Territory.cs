// Mod_Ligeance: the territory window prefab (BUILigeanceWindow) with its zone content, one zone element per territory,
// its popups and the reward pop, the buttons wired as the inspector would.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Builds the territory window once, with two item prefabs shared by all its parts. Each id in
    /// Zones gets one zone element, and the five popups and the reward pop are wired into the
    /// window's fields.
    /// </summary>
    public static class TerritoryWindow
    {
        /// <summary>The territory ids of the zone elements (OutlineMapID in BOutlineDataInfo).</summary>
        static readonly int[] Zones = { 1, 2 };

        /// <summary>
        /// Both item prefabs and both sounds are created before the window callback runs. Each zone
        /// element and the reward pop therefore reference one shared prefab instead of building
        /// their own.
        /// </summary>
        public static BUILigeanceWindow Build()
        {
            // se goes to confirm and zone buttons. back goes to cancel buttons and to the return
            // button.
            ICSoundEFF se = Sounds.Effect("SE_NormalBt"), back = Sounds.Effect("SE_ReturnBt");
            BUILigeanceRewardItem rewardItem = RewardItem();
            BUILigeanceItem popItem = PopItem();
            return MainScene.Window<BUILigeanceWindow>("Mod_Ligeance", w =>
            {
                Transform t = w.transform;
                Player.Build.Text("Title", t, "领地");
                // The return button is given the back sound through its Mod_SE_NormalBt field, the
                // only sound field it receives here.
                BUIHangarReturnBtn ret = Player.Build.Ui<BUIHangarReturnBtn>("ReturnButton", t);
                ret.Mod_SE_NormalBt = back;
                Player.Build.Text("Text", ret.transform, "返回");

                w.mZoneContentMod = Player.Build.Ui<BUILigeanceZoneContentMod>("ZoneContentMod", t);
                // The back-reference from the zone content to its window is set before the zones
                // are added under it.
                w.mZoneContentMod.m_Owner = w;
                // Zones holds 1 and 2, so this makes children "Zone1" and "Zone2", each holding
                // the same reward prefab and sound.
                foreach (int id in Zones) Zone(id, w.mZoneContentMod, rewardItem, se);

                // Popup returns the module and hands out its empty description text. Each caller
                // stores that text in the concrete type's own DescriptionTx.
                BUILigeanceConfirmChallengeMod challenge = Popup<BUILigeanceConfirmChallengeMod>("ConfirmChallengeMod", t, out Text d1);
                challenge.DescriptionTx = d1;
                // Both buttons call methods of the module they sit on, so a popup handles its own
                // confirm and cancel.
                challenge.ConfirmBtn = Player.Build.Button("ChallengeConfirmButton", challenge.transform, "挑战", challenge.OnClickConfirm);
                challenge.CancelBtn = Player.Build.Button("ChallengeCancelButton", challenge.transform, "取消", challenge.OnClickCancel);
                challenge.Mod_SE_NormalBtn = se;
                challenge.Mod_SE_ReturnBtn = back;
                w.mConfirmChallengeMod = challenge;

                BUILigeanceConfirmOnhookMod onhook = Popup<BUILigeanceConfirmOnhookMod>("ConfirmOnhookMod", t, out Text d2);
                onhook.DescriptionTx = d2;
                onhook.ConfirmBtn = Player.Build.Button("OnhookConfirmButton", onhook.transform, "确认", onhook.OnClickConfirmBtn);
                onhook.CancelBtn = Player.Build.Button("OnhookCancelButton", onhook.transform, "取消", onhook.OnClickCancelBtn);
                onhook.Mod_SE_NormalBtn = se;
                onhook.Mod_SE_ReturnBtn = back;
                w.mConfirmOnhookMod = onhook;

                BUILigeanceConfirmSpeedUpMod speedUp = Popup<BUILigeanceConfirmSpeedUpMod>("ConfirmSpeedUpMod", t, out Text d3);
                speedUp.DescriptionTx = d3;
                speedUp.ConfirmBtn = Player.Build.Button("SpeedUpConfirmButton", speedUp.transform, "加速", speedUp.OnClickConfirmBtn);
                speedUp.CancelBtn = Player.Build.Button("SpeedUpCancelButton", speedUp.transform, "取消", speedUp.OnClickCancelBtn);
                speedUp.Mod_SE_NormalBtn = se;
                speedUp.Mod_SE_ReturnBtn = back;
                w.mConfirmSpeedUpMod = speedUp;

                // This popup and the tip have only a confirm button, so they get only the normal
                // sound.
                BUILigeanceCompleteChallengeMod complete = Popup<BUILigeanceCompleteChallengeMod>("CompleteChallengeMod", t, out Text d4);
                complete.DescriptionTx = d4;
                complete.OnConfirmBtn = Player.Build.Button("CompleteConfirmButton", complete.transform, "确认", complete.OnClickConfirmBtn);
                complete.Mod_SE_NormalBtn = se;
                w.mCompleteChallengeMod = complete;

                BUILigeancePopupTipMod tip = Popup<BUILigeancePopupTipMod>("PopupTipMod", t, out Text d5);
                tip.DescriptionTx = d5;
                tip.OnConfirmBtn = Player.Build.Button("TipConfirmButton", tip.transform, "确认", tip.OnClickConfirm);
                tip.Mod_SE_NormalBtn = se;
                w.mConfirmTipMod = tip;

                // The collected rewards: a grid of item views, hidden until a collection fills it; a tap closes it.
                BUILigeanceItemPop pop = Player.Build.Ui<BUILigeanceItemPop>("ItemPop", t);
                pop.m_Owner = w;
                // The pop instantiates popItem for each collected item and places it in the grid
                // set on the next line.
                pop.m_ItemMod = popItem;
                pop.m_Grop = Player.Build.Ui<GridLayoutGroup>("Items", pop.transform);
                // The returned Button is not kept, since only its click handler, HideItem,
                // matters.
                Player.Build.Button("ItemPopCloseButton", pop.transform, "确认", pop.HideItem);
                w.m_ItemPop = pop;
            });
        }

        // One territory on the map: tapping it tells what it takes to unlock or upgrade; its buttons by state.
        static void Zone(int id, BUILigeanceZoneContentMod content, BUILigeanceRewardItem rewardItem, ICSoundEFF se)
        {
            // The Button is created with no label and no handler because its handler belongs to
            // the element component. That component can only be added once the object exists, so
            // the listener is attached afterwards.
            BUILigeanceZoneElementCom z = Player.Build.Button("Zone" + id, content.transform, null, null).gameObject.AddComponent<BUILigeanceZoneElementCom>();
            Transform t = z.transform;
            z.GetComponent<Button>().onClick.AddListener(z.OnClickZoneElement);
            // The id ties this element to its territory entry and also forms its object name.
            z.ZoneId = id;
            z.m_Owner = content;
            z.Mod_SE_NormalBtn = se;
            z.Mod_RewardItemPrefab = rewardItem;
            // For id 2 the fixed label reads "领地 2". The level and countdown texts below start
            // empty.
            Player.Build.Text("Name", t, "领地 " + id);
            z.ZoneLevelTx = Player.Build.Text("ZoneLevelTx", t, "");
            z.CountDownTx = Player.Build.Text("CountDownTx", t, "");
            z.UnlockBtn = Player.Build.Button("UnlockBtn", t, "解锁", z.OnClickZoneUnlock);
            z.UpgradeBtn = Player.Build.Button("UpgradeBtn", t, "升级", z.OnClickZoneUpgrade);
            z.OnhookBtn = Player.Build.Button("OnhookBtn", t, "挂机", z.OnClickZoneOnhook);
            z.SpeedupBtn = Player.Build.Button("SpeedupBtn", t, "加速", z.OnClickZoneSpeedup);
            // Five action buttons are built side by side. Each calls the matching OnClickZone
            // method of this element.
            z.CollectionBtn = Player.Build.Button("CollectionBtn", t, "收获", z.OnClickZoneCollection);
            z.CompleteGo = Player.Build.Text("CompleteGo", t, "完成").gameObject;
            // The explicit cast throws InvalidCastException if the object Ui makes has no
            // RectTransform.
            z.ContentRt = (RectTransform)Player.Build.Ui("Rewards", t).transform;
            // Runs last, after every field of z has been assigned.
            Player.Build.Blanks(z);
        }

        /// <summary>
        /// The constraint restricts T to BUIBaseModule types. The description is a child text named
        /// "DescriptionTx" under the new module.
        /// </summary>
        static T Popup<T>(string name, Transform parent, out Text description) where T : BUIBaseModule
        {
            T m = Player.Build.Ui<T>(name, parent);
            description = Player.Build.Text("DescriptionTx", m.transform, "");
            return m;
        }

        // One reward of a zone element (instantiated per gift item).
        static BUILigeanceRewardItem RewardItem()
        {
            // item is assigned inside the callback, so the return value is whatever the callback
            // set. It stays null unless MakePrefab has invoked the callback before returning.
            BUILigeanceRewardItem item = null;
            EngineLoop.MakePrefab("LigeanceRewardItem", go =>
            {
                // Adding a RectTransform makes the root a UI object before the Image and Text
                // children are created under it.
                go.AddComponent<RectTransform>();
                item = go.AddComponent<BUILigeanceRewardItem>();
                item.ItemIconImg = Player.Build.Ui<Image>("Icon", go.transform);
                item.ItemCountTx = Player.Build.Text("Count", go.transform, "");
            });
            return item;
        }

        // One collected item in the reward pop: its icon and "xCount".
        static BUILigeanceItem PopItem()
        {
            BUILigeanceItem item = null;
            EngineLoop.MakePrefab("LigeanceItem", go =>
            {
                go.AddComponent<RectTransform>();
                item = go.AddComponent<BUILigeanceItem>();
                // Unlike the reward item, whose icon is a child, this item's Image sits on its
                // root object.
                item.m_Image = go.AddComponent<Image>();
                item.m_Text = Player.Build.Text("Count", go.transform, "");
            });
            return item;
        }
    }
}
