// The hangar window prefab (DTRoot_MainScene.Mod_Hangar = BUIHangarWindow) with its modules, components and the buttons
// the inspector wired, and sc_main's ICON resource book (BRResourceMan) whose plane icons the window's plane list reads.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using NL.U3D.UI.WindowFram;

namespace Player
{
    public static class HangarWindow
    {
        /// <summary>
        /// The icon book is filled first, then the shared cost-item prefab and three sound prefabs.
        /// The window callback then hands those to the modules that use them.
        /// </summary>
        public static DeskTop Build()
        {
            IconBook();
            BUIHangarCostItem costItem = CostItem();
            // All three sounds are single prefabs shared by every module that plays them.
            ICSoundEFF se = Sound("SE_NormalBt"), back = Sound("SE_ReturnBt"), enhance = Sound("SE_Enhance");
            return MainScene.Window<BUIHangarWindow>("Mod_Hangar", w =>
            {
                Transform t = w.transform;
                // The plane and pilot enhance sounds are the same prefab.
                w.Mod_SE_EnhancePlane = enhance;
                w.Mod_SE_EnhanceRole = enhance;
                Currency(t, se);
                BUIHangarReturnBtn ret = Player.Build.Ui<BUIHangarReturnBtn>("ReturnBtn", t);
                ret.Mod_SE_NormalBt = back;
                Player.Build.Text("Text", ret.transform, "Return");
                ShowPlane(t, costItem, se);
                BUIHangarPlaneScrollMod scroll = PlaneScroll(t, se);
                BUIHangarShowRoleModule role = ShowRole(t, se);
                // The two tabs share one ToggleGroup. Each tab's value change turns its own panel
                // on or off.
                ToggleGroup tabs = Player.Build.Ui<ToggleGroup>("Tabs", t);
                // The Planes tab starts on and the Pilot tab starts off.
                w.PlanePanelTge = Tab("PlaneTab", tabs, "Planes", true, scroll.gameObject);
                w.RolePanelTge = Tab("RoleTab", tabs, "Pilot", false, role.gameObject);
                ConfirmPay(t, costItem, se);
                // The five upgrade panels all sit under one UpPanels object. The break panel and
                // the hero panel each get two value components.
                Transform up = Player.Build.Ui("UpPanels", t).transform;
                UpPanel<BUIHangarUpPlaneAttMod>("UpPlaneAtt", up, w, se, back, typeof(BUIHangarUpPlaneAttValueCom));
                UpPanel<BUIHangarUpPlaneDefMod>("UpPlaneDef", up, w, se, back, typeof(BUIHangarUpPlaneDefValueCom));
                UpPanel<BUIHangarUpPlaneTrudeMod>("UpPlaneTrude", up, w, se, back, typeof(BUIHangarUpPlaneTrudeValueCom));
                UpPanel<BUIHangarUpPlaneBreakMod>("UpPlaneBreak", up, w, se, back, typeof(BUIHangarUpPlaneBreakValueCom), typeof(BUIHangarUpPlaneBreakGemsCom));
                UpPanel<BUIHangarUpHeroMod>("UpHero", up, w, se, back, typeof(BUIHangarUpHeroAttriCom), typeof(BUIHangarUpHeroChipCom));
            });
        }

        // ---- parts ----
        static Button Btn(string name, Transform parent, string label, UnityAction onClick) { return Player.Build.Button(name, parent, label, onClick); }
        /// <summary>A mark (text or effect) the code shows and hides; hidden until it does.</summary>
        static GameObject Mark(string name, Transform parent, string text)
        {
            // A mark is a text object, hidden as soon as it is made.
            GameObject go = Player.Build.Text(name, parent, text).gameObject;
            go.SetActive(false);
            return go;
        }
        static ParticleSystem Particle(string name, Transform parent) { return Player.Build.Add<ParticleSystem>(name, parent); }
        /// <summary>
        /// Only an ICSoundEFF is added here. No clip is loaded and no scene filter is set.
        /// </summary>
        static ICSoundEFF Sound(string name)
        {
            ICSoundEFF s = null;
            EngineLoop.MakePrefab(name, go => s = go.AddComponent<ICSoundEFF>());
            return s;
        }
        static RectTransform Rect(string name, Transform parent, float width)
        {
            // The given width is used and the height is fixed at 100.
            RectTransform r = (RectTransform)Player.Build.Ui(name, parent).transform;
            r.sizeDelta = new Vector2(width, 100);
            return r;
        }

        // The icon prefabs of every plane in the plane table, in an ICON book of the scene's resource manager.
        static void IconBook()
        {
            // An existing BRResourceMan in the scene is reused. Only when none is found is a new
            // one made at the top level (parent null).
            BRResourceMan man = UnityEngine.Object.FindObjectOfType<BRResourceMan>();
            if (man == null) man = Player.Build.Add<BRResourceMan>("BRResourceMan", null);
            BResourceBook book = Player.Build.Add<BResourceBook>("ICON", man.transform);
            book.ResourceTag = "ICON";
            // The table is read as tab-separated lines with carriage returns removed. Row 0 is the
            // header, and the icon column is the one whose header is "icon".
            string[] rows = Player.Build.Table("_tables/BHangar.Text_PlaneList").text.Replace("\r", "").Split('\n');
            int icon = Array.IndexOf(rows[0].Split('\t'), "icon");
            var mods = new System.Collections.Generic.List<GameObject>();
            for (int i = 1; i < rows.Length; i++)
            {
                string[] cols = rows[i].Split('\t');
                // Rows with too few columns or an empty icon cell are skipped, and so is the
                // one-column empty row that a final newline leaves. For example, with header
                // "id\tname\ticon" the icon index is 2, so a row "3\tF-1" has two columns and is
                // skipped.
                if (cols.Length <= icon || cols[icon] == "") continue;
                // Each icon becomes a prefab named after its cell, with the sprite
                // "_Data/Icon/<cell>". The book keeps the prefabs in table order, without the
                // skipped rows.
                mods.Add(EngineLoop.MakePrefab(cols[icon], go =>
                {
                    go.AddComponent<RectTransform>();
                    go.AddComponent<Image>().sprite = Resources.Load<Sprite>("_Data/Icon/" + cols[icon]);
                }));
            }
            book.Mods = mods.ToArray();
        }

        // One cost entry (item icon and count), the prefab the cost lists instantiate.
        static BUIHangarCostItem CostItem()
        {
            // The CostItem prefab is shared by the upgrade rows and the pay confirmation, which
            // clone it for each cost they list.
            BUIHangarCostItem item = null;
            EngineLoop.MakePrefab("CostItem", go =>
            {
                go.AddComponent<RectTransform>();
                item = go.AddComponent<BUIHangarCostItem>();
                item.ItemIconImg = Player.Build.Ui<Image>("Icon", go.transform);
                item.ItemCountTx = Player.Build.Text("Count", go.transform, "");
                item.PartSys = Particle("Eff", go.transform);
            });
            return item;
        }

        /// <summary>
        /// The currency bar shows coin, diamond and fuel. Each "+" button opens the matching store
        /// method on the currency module.
        /// </summary>
        static void Currency(Transform parent, ICSoundEFF se)
        {
            BUIModCurrency c = Player.Build.Ui<BUIModCurrency>("Currency", parent);
            c.Mod_SE_NormalBt = se;
            c.coin = Player.Build.Text("Coin", c.transform, "");
            c.diamond = Player.Build.Text("Diamond", c.transform, "");
            c.fuel = Player.Build.Text("Fuel", c.transform, "");
            Btn("CoinPlus", c.transform, "+", c.OpenCoinStore);
            Btn("DiamondPlus", c.transform, "+", c.OpenDiamStore);
            Btn("FuelPlus", c.transform, "+", c.OpenFuelStore);
        }

        /// <summary>
        /// Tab.
        /// </summary>
        static Toggle Tab(string name, ToggleGroup group, string label, bool on, GameObject panel)
        {
            Toggle tab = Player.Build.Ui(name, group.transform, typeof(Image), typeof(Toggle)).GetComponent<Toggle>();
            Player.Build.Text("Text", tab.transform, label);
            // The start state is set without notification, and the listener is added afterwards.
            // Building the tabs therefore neither shows nor hides a panel; the panels change only
            // when a tab is switched.
            tab.SetIsOnWithoutNotify(on);
            tab.group = group;
            tab.onValueChanged.AddListener(panel.SetActive);
            return tab;
        }

        // The plane on show: name, combat point, rarity, pilot state, fight state, the ATT/HP/CRT rows and the pay buttons.
        static void ShowPlane(Transform parent, BUIHangarCostItem costItem, ICSoundEFF se)
        {
            BUIHangarShowPlaneModule m = Player.Build.Ui<BUIHangarShowPlaneModule>("ShowPlane", parent);
            Transform t = m.transform;
            // The same sound prefab serves as both the normal and the select sound.
            m.Mod_SE_NormalBt = m.Mod_SE_SelectBt = se;
            m.PlaneName = Player.Build.Ui<BUIRockText>("PlaneName", t);
            m.PlaneName.Control = m.PlaneName.GetComponent<Text>();
            m.PlaneCombatPoint = Player.Build.Text("CombatPoint", t, "");
            // The rarity marks go from index 0 to 3 as C, B, A, S, and all four start hidden.
            m.EFFRarityArr = new[] { Mark("Rarity_C", t, "C"), Mark("Rarity_B", t, "B"), Mark("Rarity_A", t, "A"), Mark("Rarity_S", t, "S") };
            m.HighLightGo = Mark("HighLight", t, "");
            m.HighLightEdgeGo = Mark("HighLightEdge", t, "");

            BUIHangarHeroStateCom hero = Player.Build.Ui<BUIHangarHeroStateCom>("HeroState", t);
            hero.Mod_SE_NormalBt = se;
            hero.HeroIconImg = Player.Build.Ui<Image>("HeroIcon", hero.transform);
            // The pilot button on the plane view calls the hero component's
            // OnClickShowHeroUpgrade.
            hero.ShowHeroUpgradeBtn = Btn("HeroBtn", hero.transform, null, hero.OnClickShowHeroUpgrade);
            hero.HeroLockFlag = Mark("HeroLocked", hero.transform, "Pilot locked");
            hero.HeroUpgradeFlag = Mark("HeroUpgradable", hero.transform, "!");

            BUIHangerFightStateCom state = Player.Build.Ui<BUIHangerFightStateCom>("FightState", t);
            state.Mod_SE_NormalBt = se;
            Player.Build.Text("Text", state.transform, "Set fighter");
            state.LockText = Mark("FightLocked", t, "Locked");
            state.HaveFighted = Mark("FightSelected", t, "In use");
            // The Go fight button calls the show-plane module's OnClickGoFight. Its Flying mark
            // starts hidden.
            m.PlaneGoFightBtn = Btn("GoFightBtn", t, "Go fight", m.OnClickGoFight);
            m.GoFightFlagGo = Mark("GoFightFlag", t, "Flying");
            m.GoFightAnimator = Player.Build.Add<Animator>("GoFightAnim", t);

            BUIHangarFighterRageEffectCom rage = Player.Build.Ui<BUIHangarFighterRageEffectCom>("RageEffect", t);
            rage.FighterRageEffectList = new System.Collections.Generic.List<Animator>();
            // Three rage animators are built and hidden. Index 0 holds Rage1.
            for (int i = 1; i <= 3; i++)
            {
                Animator a = Player.Build.Add<Animator>("Rage" + i, rage.transform);
                a.gameObject.SetActive(false);
                rage.FighterRageEffectList.Add(a);
            }
            BUIHangarPlaneAttributeCom bars = Player.Build.Ui<BUIHangarPlaneAttributeCom>("PlaneAttribute", t);
            bars.ImgAttackPercentageFill = Bar("AttackBar", bars.transform);
            bars.ImgDefensePercentageFill = Bar("DefenseBar", bars.transform);
            bars.ImgTrudgePercentageFill = Bar("TrudgeBar", bars.transform);
            // The three upgrade rows differ only in name, label and attribute type, and all clone
            // the same cost prefab.
            Row("AttRow", t, "ATT", EFightAttribureComType.fatAtt, costItem, se);
            Row("HpRow", t, "HP", EFightAttribureComType.fatHp, costItem, se);
            Row("CrtRow", t, "CRT", EFightAttribureComType.fatCrt, costItem, se);

            m.PlaneBreakBtn = Btn("BreakBtn", t, "Breakthrough", m.OnClickBreak);
            m.PlaneUnlockBtn = Btn("UnlockBtn", t, "Unlock", m.OnClickUnlock);
            // The unlock cost text is a child of the Unlock button.
            m.PlaneUnlockCostTex = Player.Build.Text("UnlockCost", m.PlaneUnlockBtn.transform, "");
            m.PlaneUltraEnhanceBtn = Btn("UltraEnhanceBtn", t, "Ultra enhance", m.OnClickUltraEnhance);
            m.PlaneUltraEnhanceTx = Player.Build.Text("UltraEnhanceTx", t, "Max all at once");
            // The five particle systems sit under one Effects object.
            Transform eff = Player.Build.Ui("Effects", t).transform;
            m.UnlockParticle = Particle("UnlockEff", eff);
            m.YellowParticle = Particle("YellowEff", eff);
            m.GreenParticle = Particle("GreenEff", eff);
            m.RedParticle = Particle("RedEff", eff);
            m.BluePartcle = Particle("BlueEff", eff);
        }

        static BUIHangarPlaneAttributeFillImage Bar(string name, Transform parent)
        {
            BUIHangarPlaneAttributeFillImage bar = Player.Build.Ui<BUIHangarPlaneAttributeFillImage>(name, parent);
            // The fill object carries an Image, a BUIComFillImage and a BUIComFillSingle, and is
            // sized 200 by 20. The Image is stored in BUIComFillImage.FillImage before Link runs
            // on the object.
            GameObject fill = Player.Build.Ui("Fill", bar.transform, typeof(Image), typeof(BUIComFillImage), typeof(BUIComFillSingle));
            ((RectTransform)fill.transform).sizeDelta = new Vector2(200, 20);
            fill.GetComponent<BUIComFillImage>().FillImage = fill.GetComponent<Image>();
            Player.Build.Link(fill);
            // The bar keeps the BUIComFillSingle as its FillImage, not the Image.
            bar.FillImage = fill.GetComponent<BUIComFillSingle>();
            bar.Mod_Eff = Player.Build.Ui<Image>("Eff", bar.transform);
            // The bar's effect image starts hidden.
            bar.Mod_Eff.gameObject.SetActive(false);
            return bar;
        }

        // One upgrade row: level, lock and max marks, the enhance button and the next step's costs.
        static void Row(string name, Transform parent, string label, EFightAttribureComType type, BUIHangarCostItem costItem, ICSoundEFF se)
        {
            // One upgrade row is built per attribute. Its cost items are cloned from the shared
            // prefab into the Costs rect.
            BUIHangarFightAttributeCom row = Player.Build.Ui<BUIHangarFightAttributeCom>(name, parent);
            row.AttriComType = type;
            row.Mod_SE_NormalBt = se;
            row.Mod_CostItemPrefab = costItem;
            Player.Build.Text("Label", row.transform, label);
            row.AttriLevelTx = Player.Build.Text("Level", row.transform, "");
            row.IsLockGo = Mark("Locked", row.transform, "Locked");
            row.IsMaxGo = Mark("Max", row.transform, "MAX");
            // The Enhance button calls the row's own OnClickEnhance.
            row.AttributeEnhanceBtn = Btn("EnhanceBtn", row.transform, "Enhance", row.OnClickEnhance);
            row.ContentRt = (RectTransform)Player.Build.Ui("Costs", row.transform).transform;
        }

        // The plane list: a looping strip of plane icons moved one cell by the arrows; the centred one is shown.
        static BUIHangarPlaneScrollMod PlaneScroll(Transform parent, ICSoundEFF se)
        {
            // In the declared sizes, the strip is 400 wide, its view 300 wide, and each cell 100
            // by 100 with a spacing of 20.
            BUIHangarPlaneScrollMod m = Player.Build.Ui<BUIHangarPlaneScrollMod>("PlaneScroll", parent);
            ((RectTransform)m.transform).sizeDelta = new Vector2(400, 100);
            m.Mod_SE_NormalBtn = se;
            m.ViewRect = Rect("View", m.transform, 300);
            // The template object is inactive, so the element under it is not shown. The element
            // serves as the reference for the strip's cells.
            GameObject template = Player.Build.Ui("Template", m.transform);
            template.SetActive(false);
            BUIHangarPlaneScrollElement element = Player.Build.Ui("PlaneItem", template.transform, typeof(Image), typeof(BUIHangarPlaneScrollElement)).GetComponent<BUIHangarPlaneScrollElement>();
            ((RectTransform)element.transform).sizeDelta = new Vector2(100, 100);
            m.RefContentEelementTemplate = (RectTransform)element.transform;
            BUIHangarPlaneScrollContentCtrlCom content = Player.Build.Ui<BUIHangarPlaneScrollContentCtrlCom>("Content", m.ViewRect);
            content.RefElement = element;
            // The content object must already carry a HorizontalLayoutGroup. GetComponent returns
            // null otherwise, and setting the spacing on the next line would throw.
            content.LayoutControl = content.GetComponent<HorizontalLayoutGroup>();
            content.LayoutControl.spacing = 20;
            // Cells other than the centred one are drawn at 0.8 scale, and the centred cell at
            // full scale.
            content.OtherPlaneScaleValue = 0.8f;
            content.CurrentPlaneScaleValue = 1f;
            m.ScrollPlaneCtrl = content;
            // The arrow buttons call the scroll module's left and right handlers.
            m.ArrowLeftBtn = Btn("ArrowLeft", m.transform, "<", m.OnClickArrowLeftBt);
            m.ArrowRightBtn = Btn("ArrowRight", m.transform, ">", m.OnClickArrowRightBt);
            return m;
        }

        // The pilot of the plane on show: portrait, unlock button, bonus stats, chips and the level-up button.
        static BUIHangarShowRoleModule ShowRole(Transform parent, ICSoundEFF se)
        {
            BUIHangarShowRoleModule m = Player.Build.Ui<BUIHangarShowRoleModule>("ShowRole", parent);
            m.Mod_SE_NormalBt = se;
            m.RoleImg = Player.Build.Ui<Image>("RoleImg", m.transform);
            // The Unlock pilot button calls the role module's OnClickUnlockRole.
            m.UnlockBtn = Btn("UnlockRoleBtn", m.transform, "Unlock pilot", m.OnClickUnlockRole);
            m.UnlockParSys = Particle("UnlockEff", m.transform);
            m.EnhanceSuccessParSys = Particle("EnhanceEff", m.transform);
            BUIHangarRoleAttributeCom a = Player.Build.Ui<BUIHangarRoleAttributeCom>("RoleAttribute", m.transform);
            a.Mod_SE_NormalBt = se;
            a.IconImg = Player.Build.Ui<Image>("ChipIcon", a.transform);
            a.ItemCountTx = Player.Build.Text("Chips", a.transform, "");
            a.AttackAddTx = Player.Build.Text("AttackAdd", a.transform, "");
            a.HpAddTx = Player.Build.Text("HpAdd", a.transform, "");
            a.AttackAddFill = Fill("AttackFill", a.transform);
            a.HpAddFill = Fill("HpFill", a.transform);
            // The Level up button calls the attribute component's OnClickEnhance.
            a.EnhanceBtn = Btn("RoleEnhanceBtn", a.transform, "Level up", a.OnClickEnhance);
            return m;
        }

        static BUIComFillImage Fill(string name, Transform parent)
        {
            // The fill is a 200 by 20 image whose BUIComFillImage points at its own Image.
            BUIComFillImage f = Player.Build.Ui(name, parent, typeof(Image), typeof(BUIComFillImage)).GetComponent<BUIComFillImage>();
            ((RectTransform)f.transform).sizeDelta = new Vector2(200, 20);
            f.FillImage = f.GetComponent<Image>();
            return f;
        }

        // The pay confirmation over a dimming mask (the module's MaskPlane); hidden until a pay button opens it.
        static void ConfirmPay(Transform parent, BUIHangarCostItem costItem, ICSoundEFF se)
        {
            // The confirm module is a child of an Image object that serves as the mask behind it.
            // Confirm and Cancel call the module's own handlers.
            Transform mask = Player.Build.Ui<Image>("ConfirmPayMask", parent).transform;
            BUIConfirmPayModule m = Player.Build.Ui<BUIConfirmPayModule>("ConfirmPay", mask);
            m.DescTx = Player.Build.Text("Desc", m.transform, "");
            m.Mod_ItemPrefab = costItem;
            m.ContentRt = Player.Build.Ui("Costs", m.transform).transform;
            Btn("ConfirmBtn", m.transform, "Confirm", m.OnClickConfirm);
            Btn("CancelBtn", m.transform, "Cancel", m.OnClickCancel);
        }

        // A BUIHangarUp* panel as the prefab holds it: its value components, blank engine parts, each XBtn wired to
        // the panel's OnClickX; the window is its parent (inspector field) and it hides itself on Start.
        static void UpPanel<T>(string name, Transform parent, BUIHangarWindow w, ICSoundEFF se, ICSoundEFF back, params Type[] parts) where T : BUIHangarBaseUPMod
        {
            T m = Player.Build.Ui<T>(name, parent);
            ((RectTransform)m.transform).sizeDelta = new Vector2(600, 400);
            // The panel's parent window is set directly to the hangar window.
            m.m_ParentWindow = w;
            // Each part type gets its own child object named after the type, and Blanks runs on
            // that part's component.
            foreach (Type p in parts) Player.Build.Blanks(Player.Build.Ui(p.Name, m.transform, p).GetComponent(p));
            // The sound fields are looked up by name among public fields. If T has no such field,
            // GetField returns null and the assignment is skipped.
            typeof(T).GetField("Mod_SE_NormalBt")?.SetValue(m, se);
            typeof(T).GetField("Mod_SE_ReturnBt")?.SetValue(m, back);
            // The loop below reads each Button field's value and adds a listener to it, so those
            // fields must hold buttons by then. Blanks(m) runs just before it.
            Player.Build.Blanks(m);
            foreach (FieldInfo f in typeof(T).GetFields())
            {
                // The handler name is "OnClick" plus the field name with every "Btn" removed, and
                // only a public method taking no parameters matches. For example, a Button field
                // ConfirmBtn is wired to OnClickConfirm(). Button fields without a matching method
                // get no listener.
                MethodInfo click = typeof(T).GetMethod("OnClick" + f.Name.Replace("Btn", ""), Type.EmptyTypes);
                if (f.FieldType == typeof(Button) && click != null)
                    ((Button)f.GetValue(m)).onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), m, click));
            }
        }
    }
}
