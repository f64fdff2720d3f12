// Mod_Achievement: the daily-task, chest and achievement window (BUIAchievementWindow) as its prefab would hold it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class AchievementWindow
    {
        /// <summary>
        /// Row prefabs are made before the window and handed to its modules for cloning.
        /// MainScene.Window then builds "Mod_Achievement" and runs the callback to fill in the
        /// window's parts.
        /// </summary>
        public static BUIAchievementWindow Build()
        {
            // List rows and popup rows are prefab assets of their own, which the modules clone.
            BUIAWTaskItemComponent dailyItem = DailyItem();
            BUIAWAchievementItemComponent achieveItem = AchievementItem();
            // Both reward-row types get the same icon-and-count layout. The lambda maps the icon
            // and count into each type's own RewardIcon and RewardNumText fields.
            BUIAchieveRewardItermCompent rewardRow = Row<BUIAchieveRewardItermCompent>("AchieveRewardItem", (r, i, c) => { r.RewardIcon = i; r.RewardNumText = c; });
            BUIChestRewardItermComponet chestRewardRow = Row<BUIChestRewardItermComponet>("ChestRewardItem", (r, i, c) => { r.RewardIcon = i; r.RewardNumText = c; });

            return MainScene.Window<BUIAchievementWindow>("Mod_Achievement", w =>
            {
                Transform t = w.transform;
                // The Return button calls the window's OnReturn.
                Player.Build.Button("ReturnButton", t, "Return", w.OnReturn);

                // Tabs: a toggle pair under the controller module, each with its red dot.
                BUIAchievementWindowControllerModel ctrl = Player.Build.Ui<BUIAchievementWindowControllerModel>("Tabs", t);
                // The ToggleGroup on the controller ties the two tabs together, so turning one tab
                // on turns the other off.
                ToggleGroup group = ctrl.gameObject.AddComponent<ToggleGroup>();
                // The daily tab starts on and the achievement tab starts off.
                BUIOpenDailyTaskBtn dailyTab = Tab<BUIOpenDailyTaskBtn>("DailyTab", ctrl.transform, "Daily", group, true);
                BUIOpenAchievementBtn achieveTab = Tab<BUIOpenAchievementBtn>("AchievementTab", ctrl.transform, "Achievements", group, false);
                // Each tab gets a red dot, hidden at first, stored as its GoNewMark.
                dailyTab.GoNewMark = RedDot(dailyTab.transform);
                achieveTab.GoNewMark = RedDot(achieveTab.transform);
                // The controller gets each tab's object and the Image that Tab added to it.
                ctrl.mDailyTaskBtn = dailyTab.gameObject;
                ctrl.mAchievementBtn = achieveTab.gameObject;
                ctrl.mDailyTaskImage = dailyTab.GetComponent<Image>();
                ctrl.mAchievementImage = achieveTab.GetComponent<Image>();

                // Daily tab: the task list with the chest points bar inside it.
                BUIDailyTaskModule daily = Player.Build.Ui<BUIDailyTaskModule>("DailyModule", t);
                // The daily module clones the DailyTaskItem prefab into its Content rect.
                daily.DailyItemComPrefab = dailyItem;
                daily.Content = (RectTransform)Player.Build.Ui("Content", daily.transform).transform;
                // The chest points bar is a child of the daily module, so it sits inside the daily
                // tab.
                BUIAWTaskChestProgressModule progress = ChestProgress(daily.transform);

                // Achievement tab: the achievement list and its picture panel.
                BUIAchievementModule achieve = Player.Build.Ui<BUIAchievementModule>("AchievementModule", t);
                achieve.ItemComPrefab = achieveItem;
                achieve.Content = (RectTransform)Player.Build.Ui("Content", achieve.transform).transform;
                BUIAWImageModule image = Player.Build.Ui<BUIAWImageModule>("ImageModule", t);
                // The picture module gets a plain Image.
                image.gameObject.AddComponent<Image>();

                // The controller gets all four modules: the daily list, the achievement list, the
                // points bar and the picture panel.
                ctrl.DailyModule = daily;
                ctrl.AchievementModule = achieve;
                ctrl.ChestProgressMod = progress;
                ctrl.ImageMod = image;

                // The points bar is made before the chest popup because the popup takes it as its
                // m_Owner.
                ChestPop(t, progress);
                ChestRewardPlane(t, chestRewardRow);
                AchievePopup(t, rewardRow);
            });
        }

        // A popup's reward row: the item icon and its count.
        static T Row<T>(string name, Action<T, Image, Text> link) where T : Component
        {
            // The callback sets row. The method returns whatever row holds once MakePrefab
            // returns.
            T row = null;
            EngineLoop.MakePrefab(name, go =>
            {
                // A RectTransform is added before the Image and the Count text, so the row is a UI
                // rect.
                go.AddComponent<RectTransform>();
                Image icon = go.AddComponent<Image>();
                row = go.AddComponent<T>();
                // The link callback receives the row, its icon and an empty Count text, and stores
                // them in the row's own fields.
                link(row, icon, Player.Build.Text("Count", go.transform, ""));
            });
            return row;
        }

        /// <summary>
        /// A tab is an Image plus a Toggle with a text label. isOn is set first, then the toggle
        /// joins the group, and the tab component T is added last.
        /// </summary>
        static T Tab<T>(string name, Transform parent, string label, ToggleGroup group, bool on) where T : Component
        {
            GameObject go = Player.Build.Ui(name, parent, typeof(Image), typeof(Toggle));
            Player.Build.Text("Text", go.transform, label);
            Toggle toggle = go.GetComponent<Toggle>();
            toggle.isOn = on;
            toggle.group = group;
            return go.AddComponent<T>();
        }

        static GameObject RedDot(Transform parent)
        {
            // The dot is hidden when built.
            GameObject dot = Player.Build.Ui("RedDot", parent, typeof(Image));
            dot.SetActive(false);
            return dot;
        }

        // One row of the daily list: icon, name, description, "done/needed", the finished mark and the "go" shortcut.
        static BUIAWTaskItemComponent DailyItem()
        {
            BUIAWTaskItemComponent item = null;
            // The DailyTaskItem prefab is the row that the daily module clones for each task.
            EngineLoop.MakePrefab("DailyTaskItem", go =>
            {
                go.AddComponent<RectTransform>();
                item = go.AddComponent<BUIAWTaskItemComponent>();
                Transform t = go.transform;
                item.TaskIconImg = Player.Build.Ui<Image>("Icon", t);
                item.TxTaskName = Player.Build.Text("Name", t, "");
                item.TxTaskDescription = Player.Build.Text("Desc", t, "");
                item.TxTaskCurrentCount = Player.Build.Text("Count", t, "");
                item.FinishedGo = Player.Build.Ui("Finished", t, typeof(Image));
                // The Go button has no click handler of its own. A BUIGoCompleteMission is added
                // to the button's object instead.
                item.m_GoComplete = Player.Build.Button("GoButton", t, "Go", null).gameObject.AddComponent<BUIGoCompleteMission>();
                // m_FolderName is "Icon" on this row, as on the achievement row and the chest
                // icons.
                item.m_FolderName = "Icon";
            });
            return item;
        }

        // One row of the achievement list: icon, texts, first reward and the claim button.
        static BUIAWAchievementItemComponent AchievementItem()
        {
            BUIAWAchievementItemComponent item = null;
            // The AchievementItem prefab is the row that the achievement module clones for each
            // achievement.
            EngineLoop.MakePrefab("AchievementItem", go =>
            {
                go.AddComponent<RectTransform>();
                item = go.AddComponent<BUIAWAchievementItemComponent>();
                Transform t = go.transform;
                item.AchieveIconImg = Player.Build.Ui<Image>("Icon", t);
                item.TxAchievementName = Player.Build.Text("Name", t, "");
                item.TxAchievementDescription = Player.Build.Text("Desc", t, "");
                item.TxAchievementCurrentCount = Player.Build.Text("Count", t, "");
                item.CurAcheiveReward = Player.Build.Ui<Image>("Reward", t);
                // The reward text is a child of the reward image.
                item.m_RewardText = Player.Build.Text("RewardText", item.CurAcheiveReward.transform, "");
                item.FinishedImage = Player.Build.Ui<Image>("Finished", t);
                // The Claim button calls OnGetGiftClick on this row component, and the button's
                // Image is kept as GetGiftBtnImg.
                item.GetGiftButton = Player.Build.Button("ClaimButton", t, "Claim", item.OnGetGiftClick);
                item.GetGiftBtnImg = item.GetGiftButton.GetComponent<Image>();
                item.m_FolderName = "Icon";
            });
            return item;
        }

        // The points bar: one fill segment, node light, threshold label and chest button per chest.
        static BUIAWTaskChestProgressModule ChestProgress(Transform parent)
        {
            // The bar has three of each part. Index i holds the part numbered i + 1, so i = 0
            // gives Bar1, Node1, Mark1 and Chest1.
            BUIAWTaskChestProgressModule p = Player.Build.Ui<BUIAWTaskChestProgressModule>("ChestProgress", parent);
            p.ProcessFillImageList = new List<BUIComFillImage>();
            p.ProcessNodeImageList = new List<Image>();
            p.CountMsgs = new Text[3];
            p.GetGiftButtons = new BUIOpenChestBtn[3];
            for (int i = 0; i < 3; i++)
            {
                BUIComFillImage fill = Player.Build.Ui("Bar" + (i + 1), p.transform, typeof(Image), typeof(BUIComFillImage)).GetComponent<BUIComFillImage>();
                fill.FillImage = fill.GetComponent<Image>();
                // The image type is set to Filled because Unity only uses an Image's fillAmount
                // when its type is Filled.
                fill.FillImage.type = Image.Type.Filled;
                p.ProcessFillImageList.Add(fill);
                p.ProcessNodeImageList.Add(Player.Build.Ui<Image>("Node" + (i + 1), p.transform));
                p.CountMsgs[i] = Player.Build.Text("Mark" + (i + 1), p.transform, "");
                // Each chest is a button with no label and no handler. The BUIOpenChestBtn on it
                // keeps the button's Image as ChestShowImage.
                Button chest = Player.Build.Button("Chest" + (i + 1), p.transform, null, null);
                p.GetGiftButtons[i] = chest.gameObject.AddComponent<BUIOpenChestBtn>();
                p.GetGiftButtons[i].ChestShowImage = chest.GetComponent<Image>();
            }
            return p;
        }

        // The popup a chest button opens: the chest's items and the claim/return button (owners set in the inspector).
        static void ChestPop(Transform parent, BUIAWTaskChestProgressModule progress)
        {
            // The chest popup has the points bar as its owner and one BUIChestItem with three icon
            // slots, Item1 to Item3, each holding an image, a name text and a count text.
            BUIChestItemPoP pop = Player.Build.Ui<BUIChestItemPoP>("ChestPop", parent);
            pop.gameObject.AddComponent<Image>();
            pop.m_Owner = progress;
            BUIChestItem item = Player.Build.Ui<BUIChestItem>("ChestItem", pop.transform);
            item.m_Owner = pop;
            item.m_Icons = new BUIChestIcon[3];
            for (int i = 0; i < 3; i++)
            {
                BUIChestIcon icon = Player.Build.Ui("Item" + (i + 1), item.transform, typeof(Image), typeof(BUIChestIcon)).GetComponent<BUIChestIcon>();
                icon.m_Image = icon.GetComponent<Image>();
                icon.m_name = Player.Build.Text("Name", icon.transform, "");
                icon.m_Count = Player.Build.Text("Count", icon.transform, "");
                icon.m_FolderName = "Icon";
                item.m_Icons[i] = icon;
            }
            // Build.Button gets no handler here, so the click is wired by hand to
            // BUIChestItemBtn.OnClick.
            Button b = Player.Build.Button("ChestItemBtn", pop.transform, "", null);
            BUIChestItemBtn btn = b.gameObject.AddComponent<BUIChestItemBtn>();
            b.onClick.AddListener(btn.OnClick);
            btn.m_Owner = pop;
            btn.m_Button = b;
            btn.m_ImageBG = b.GetComponent<Image>();
            // m_Text is the first Text found under the button.
            btn.m_Text = b.GetComponentInChildren<Text>();
            pop.m_Item = item;
            pop.m_Button = btn;
        }

        // The chest reward panel (window codes 3/4/5), closed at start.
        static void ChestRewardPlane(Transform parent, BUIChestRewardItermComponet rowPrefab)
        {
            // The module sits inside an outer Image panel, which it keeps as ParentPanel. Its
            // Receive and Close buttons get their behaviour only from the components added to
            // them.
            GameObject panel = Player.Build.Ui("ChestRewardPanel", parent, typeof(Image));
            BUIChestContentShowModule m = Player.Build.Ui<BUIChestContentShowModule>("ChestRewardPlane", panel.transform);
            m.ParentPanel = panel;
            m.ChestItermPrefab = rowPrefab;
            m.ContentTrans = Player.Build.Ui("Content", m.transform).transform;
            m.ReceivingButton = Player.Build.Button("ReceiveButton", m.transform, "Receive", null).gameObject.AddComponent<BUIChestPopupReceivingButton>();
            m.CloseButton = Player.Build.Button("CloseButton", m.transform, "Close", null).gameObject.AddComponent<BUIChestPopoupCloseButton>();
            m.ReceivedBtnImage = Player.Build.Ui<Image>("Received", m.transform);
        }

        // The achievement reward popup: reward rows, claim and close buttons.
        static void AchievePopup(Transform parent, BUIAchieveRewardItermCompent rowPrefab)
        {
            // The achievement popup has the same layout as the chest reward panel. It uses the
            // achievement row prefab and its own receive and close button components.
            GameObject panel = Player.Build.Ui("AchievePopupPanel", parent, typeof(Image));
            BUIAchievePopupPlane m = Player.Build.Ui<BUIAchievePopupPlane>("AchievePopup", panel.transform);
            m.ParentPanel = panel;
            m.AchieveItermPrefab = rowPrefab;
            m.ContentTrans = Player.Build.Ui("Content", m.transform).transform;
            m.ReceivingButton = Player.Build.Button("ReceiveButton", m.transform, "Receive", null).gameObject.AddComponent<BuiAchievePopupReceiveButton>();
            m.CloseButton = Player.Build.Button("CloseButton", m.transform, "Close", null).gameObject.AddComponent<BUIAchievePopupCloseButton>();
            m.ReceivedBtnImage = Player.Build.Ui<Image>("Received", m.transform);
        }
    }
}
