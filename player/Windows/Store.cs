// sc_main's store windows as their prefabs would hold them: the item store (DTStore), the diamond store (DTDiamStore),
// the VIP screen (BUIVIPWindow) and the coin and fuel exchange dialogs (DLCoinStore, DLFuelStore).
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Builds the store windows, their goods prefabs and the two exchange dialogs. Helpers here
    /// build labels, self-binding buttons, masked popups and the currency bar, and several windows
    /// reuse them.
    /// </summary>
    public static class StoreWindows
    {
        /// <summary>
        /// The text defaults to empty, so most labels here start blank.
        /// </summary>
        static Text Label(string name, Transform parent, string text = "") { return Build.Text(name, parent, text); }

        // A button carrying a BUIBaseButtonComponent (which binds its own click in Awake).
        static T ButtonCom<T>(string name, Transform parent, string label) where T : BUIBaseButtonComponent
        {
            // Image, Button and T all go onto one GameObject. No listener is added here, and the
            // label is a child named Text.
            T b = Build.Ui(name, parent, typeof(Image), typeof(Button), typeof(T)).GetComponent<T>();
            Label("Text", b.transform, label);
            return b;
        }

        // A popup module under its own mask panel (the Image the module shows and hides with itself).
        static T Popup<T>(string name, Transform parent) where T : BUIBaseModule
        {
            // The mask Image is the module's parent. Unlike MapWindow's Popup, this helper builds
            // no text, so callers add their own children.
            GameObject mask = Build.Ui(name + "Mask", parent, typeof(Image));
            return Build.Ui<T>(name, mask.transform);
        }

        /// <summary>The currency bar's buttons that open the coin, diamond and fuel stores.</summary>
        public static void CurrencyButtons(BUIModCurrency c)
        {
            // Each plus button calls one of the currency bar's own open methods. The method is
            // public, so it can be used outside Currency.
            Build.Button("AddCoinButton", c.transform, "+", c.OpenCoinStore);
            Build.Button("AddDiamondButton", c.transform, "+", c.OpenDiamStore);
            Build.Button("AddFuelButton", c.transform, "+", c.OpenFuelStore);
        }

        static BUIModCurrency Currency(Transform parent)
        {
            // Callers here discard the returned bar, so the window keeps no field for it.
            BUIModCurrency c = Build.Ui<BUIModCurrency>("Currency", parent);
            c.coin = Label("Coin", c.transform);
            c.diamond = Label("Diamond", c.transform);
            c.fuel = Label("Fuel", c.transform);
            CurrencyButtons(c);
            return c;
        }

        // ---- Mod_Store: the item store ----
        public static DTStore Store()
        {
            return MainScene.Window<DTStore>("Mod_Store", w =>
            {
                Transform t = w.transform;
                Build.Button("ReturnButton", t, "Return", w.OpenDTMain);
                Currency(t);

                // The tab is an Image, Button and BUIStoreTypeButton on one object. Its
                // SelectButton is its own Button, and clicking it calls the window's OnChangeTag
                // rather than a tab method.
                BUIStoreTypeButton tab = Build.Ui("CoinShopTab", t, typeof(Image), typeof(Button), typeof(BUIStoreTypeButton)).GetComponent<BUIStoreTypeButton>();
                tab.ShopType = BShopType.bstCoinShop;
                tab.SelectButton = tab.GetComponent<Button>();
                tab.SelectButton.onClick.AddListener(w.OnChangeTag);
                Label("Text", tab.transform, "道具商店");

                BUIStoreGoodsShelfModule shelf = Build.Ui<BUIStoreGoodsShelfModule>("GoodsShelf", t);
                // The cast needs the Content object to carry a RectTransform.
                shelf.ShelfContentTrans = (RectTransform)Build.Ui("Content", shelf.transform).transform;
                // StoreGood runs inside the window callback, so each call to Store builds a fresh
                // goods prefab.
                shelf.StoreGoodPrefab = StoreGood();

                BUIStoreGoodPopupModule popup = Popup<BUIStoreGoodPopupModule>("GoodPopup", t);
                // ParentPanel is the mask object that Popup created as the module's parent.
                popup.ParentPanel = popup.transform.parent.gameObject;
                popup.CurrencyIcon = Build.Ui<Image>("CurrencyIcon", popup.transform);
                // The count field is an InputField with an Image on a single child object.
                popup.ShopingCountInputFiled = Build.Ui("CountInput", popup.transform, typeof(Image), typeof(InputField)).GetComponent<InputField>();
                popup.ShopingCostShowText = Label("Cost", popup.transform);
                // These popup buttons are ButtonCom buttons, so no handler is wired in this
                // builder.
                ButtonCom<BUIStoreGoodPopupCloseButton>("BuyCloseButton", popup.transform, "取消");
                ButtonCom<BUIStoreGoodPopupReceiveButton>("BuyConfirmButton", popup.transform, "购买");

                BUIStoreLackCurrencyModule lack = Popup<BUIStoreLackCurrencyModule>("LackCurrency", t);
                lack.DescriptionTx = Label("Description", lack.transform);
                ButtonCom<BUIStoreLackCurrencyYesBtn>("LackYesButton", lack.transform, "前往");
                ButtonCom<BUIStoreLackCurrencyNoBtn>("LackNoButton", lack.transform, "取消");

                BUIStorePopupTipModule tip = Popup<BUIStorePopupTipModule>("PopupTip", t);
                tip.DescriptionTx = Label("Description", tip.transform);
                // Unlike the diamond store's tip, this tip's OK button is a self-binding ButtonCom
                // rather than a button with a listener.
                ButtonCom<BUIStorePopupTipConfirmBtn>("TipOKButton", tip.transform, "确定");
            });
        }

        // One goods tile of the item store; the tile itself is the button that picks it.
        static BUIStoreGoodComponent StoreGood()
        {
            // The tile is an Image, a goods component and a Button on one object. The Button is
            // added last, after good exists, so OnBuy can be bound to it.
            BUIStoreGoodComponent good = null;
            EngineLoop.MakePrefab("StoreGood", go =>
            {
                go.AddComponent<RectTransform>();
                go.AddComponent<Image>();
                good = go.AddComponent<BUIStoreGoodComponent>();
                good.BG_BigIcon = Build.Ui<Image>("BG_BigIcon", go.transform);
                good.ItemIcon = Build.Ui<Image>("ItemIcon", go.transform);
                good.NameText = Label("Name", go.transform);
                good.CurrencyIcon = Build.Ui<Image>("CurrencyIcon", go.transform);
                good.GoodCostText = Label("Cost", go.transform);
                go.AddComponent<Button>().onClick.AddListener(good.OnBuy);
            });
            return good;
        }

        // ---- Mod_DiamStore: diamonds for real money ----
        public static DTDiamStore DiamStore()
        {
            return MainScene.Window<DTDiamStore>("Mod_DiamStore", w =>
            {
                Transform t = w.transform;
                Build.Button("ReturnButton", t, "Return", w.OpenDTMain);
                Currency(t);
                BUIGoodsShelfModule shelf = Build.Ui<BUIGoodsShelfModule>("GoodsShelf", t);
                // The goods prefab is built inside the window callback, so each call to DiamStore
                // makes a new one.
                shelf.GoodComPrefab = DiamondGoods();
                // The VIP level module is built and discarded, because no window field holds it.
                VipLevel(t);

                BUIDiamPopupTipModule tip = Popup<BUIDiamPopupTipModule>("PopupTip", t);
                tip.DescriptionTx = Label("Description", tip.transform);
                // The handler is wired here through Build.Button and the button is stored, unlike
                // the item store's self-binding tip button.
                tip.OnConfirmBtn = Build.Button("TipOKButton", tip.transform, "确定", tip.OnClickConfirm);

                BUIDiamWebPopupTipModule web = Popup<BUIDiamWebPopupTipModule>("WebPopupTip", t);
                web.DescriptionTx = Label("Description", web.transform);
                web.ConfirmBtn = Build.Button("WebOKButton", web.transform, "确定", web.OnClickConfirm);
                web.CancelBtn = Build.Button("WebCancelButton", web.transform, "取消", web.OnClickCancel);

                // MaskEventPanel is built last, so it is the window's last child and Unity UI
                // draws it above every earlier sibling.
                w.MaskEventPanel = Build.Ui<Image>("MaskEventPanel", t);
            });
        }

        /// <summary>
        /// The cost text is a child of OrderButton, so it moves and hides together with that
        /// button.
        /// </summary>
        static BUIGoodsComponet DiamondGoods()
        {
            BUIGoodsComponet goods = null;
            EngineLoop.MakePrefab("DiamondGoods", go =>
            {
                go.AddComponent<RectTransform>();
                goods = go.AddComponent<BUIGoodsComponet>();
                goods.GoodsIcon = Build.Ui<Image>("GoodsIcon", go.transform);
                goods.ExchangeDsc = Label("ExchangeDsc", go.transform);
                goods.ExchangeNum = Label("ExchangeNum", go.transform);
                goods.OrderButton = Build.Button("OrderButton", go.transform, null, null);
                goods.CostMsg = Label("CostMsg", goods.OrderButton.transform);
            });
            return goods;
        }

        /// <summary>
        /// DiamStore and Vip both build this module through this helper. Its pay button is wired to
        /// the module's OnClickPay.
        /// </summary>
        static BUIShowVIPLevelModule VipLevel(Transform parent)
        {
            BUIShowVIPLevelModule m = Build.Ui<BUIShowVIPLevelModule>("VIPLevel", parent);
            m.VIPHeadIcon = Build.Ui<Image>("VIPHeadIcon", m.transform);
            m.LevelText = Label("LevelText", m.transform);
            m.ProcessText = Label("ProcessText", m.transform);
            m.CostIcon = Build.Ui<Image>("CostIcon", m.transform);
            m.ShortValueText = Label("ShortValueText", m.transform);
            m.PayBtn = Build.Button("PayButton", m.transform, "充值", m.OnClickPay);
            return m;
        }

        // ---- Mod_VIP: VIP level and the VIP gift pages ----
        public static BUIVIPWindow Vip()
        {
            return MainScene.Window<BUIVIPWindow>("Mod_VIP", w =>
            {
                Transform t = w.transform;
                w.ReturnBtn = Build.Button("ReturnButton", t, "Return", w.OnClickReturn);
                VipLevel(t);

                BUIVIPInformMod inform = Build.Ui<BUIVIPInformMod>("VIPInform", t);
                // The Content object carries the HorizontalLayoutGroup and is assigned as
                // scroll.content, so the ScrollRect moves the laid-out pages.
                ScrollRect scroll = Build.Ui<ScrollRect>("Scroll", inform.transform);
                inform.VIPInformItemScrollRect = scroll;
                inform.Content = (RectTransform)Build.Ui("Content", scroll.transform, typeof(HorizontalLayoutGroup)).transform;
                scroll.content = inform.Content;
                inform.HorizontalLayout = inform.Content.GetComponent<HorizontalLayoutGroup>();
                // Every VIP page is cloned from this one prefab, made per call to Vip.
                inform.Mod_VIPInformPrefab = VipPage();
                inform.ScrollLeftBtn = Build.Button("ScrollLeftButton", inform.transform, "<", inform.OnClickScrollLeft);
                inform.ScrollRightBtn = Build.Button("ScrollRightButton", inform.transform, ">", inform.OnClickScrollRight);

                BUIPopupTipModule tip = Popup<BUIPopupTipModule>("PopupTip", t);
                tip.TipTex = Label("TipText", tip.transform);
                ButtonCom<BUIPopupTipModConfirmBtn>("TipOKButton", tip.transform, "确定");

                BUILackDiamModule lack = Popup<BUILackDiamModule>("LackDiam", t);
                // The lack-diamond text is fixed, so the Text is not stored on the module.
                Label("Description", lack.transform, "钻石不足，是否前往充值？");
                ButtonCom<BUILackDiamModYesBtn>("LackYesButton", lack.transform, "前往");
                ButtonCom<BUILackDiamModNoBtn>("LackNoButton", lack.transform, "取消");
            });
        }

        static BUIVIPInformItemCom VipPage()
        {
            BUIVIPInformItemCom page = null;
            EngineLoop.MakePrefab("VIPPage", go =>
            {
                go.AddComponent<RectTransform>();
                page = go.AddComponent<BUIVIPInformItemCom>();
                page.VIPTitleTex = Label("Title", go.transform);
                page.VIPDescTex = Label("Desc", go.transform);
                page.VIPGiftIconImg = Build.Ui<Image>("GiftIcon", go.transform);
                page.VIPGiftTipTex = Label("GiftTip", go.transform);
                page.VIPGiftCostTex = Label("GiftCost", go.transform);
                // HaveBoughtObj holds the label's GameObject rather than its Text.
                page.HaveBoughtObj = Label("HaveBought", go.transform, "已购买").gameObject;
                page.BuyBtn = Build.Button("BuyButton", go.transform, "购买", page.OnClickBuyBtn);
            });
            return page;
        }

        // ---- CoinStore / FuelStore: dialogs that sit in the scene under the root, hidden until opened ----
        static T DialogObject<T>(string name, Transform root) where T : Dialog
        {
            // The object is deactivated before T is added, so T's Awake does not run at
            // AddComponent time; Unity runs it when the dialog is first activated.
            GameObject go = Build.Ui(name, root, typeof(Image));
            go.SetActive(false);
            T d = go.AddComponent<T>();
            // The dialog borrows the root's overlay, so the root must carry a DTRoot whose OCC is
            // already built; a missing component here throws NullReferenceException.
            d.Occ = root.GetComponent<DTRoot>().OCC;
            return d;
        }

        public static DLCoinStore CoinStore(Transform root)
        {
            DLCoinStore d = DialogObject<DLCoinStore>("CoinStore", root);
            Transform t = d.transform;
            // TitleContent is a fixed string kept apart from the Title Text, which starts empty.
            d.TitleContent = "今日兑换金币：";
            d.Title = Label("Title", t);
            d.TxDiamCount = Label("TxDiamCount", t);
            d.TxCoinCount = Label("TxCoinCount", t);
            d.OKButton = Build.Button("OKButton", t, "兑换", d.OnOK);
            // Cancel calls the dialog's OpenDTMain, while OK calls OnOK.
            d.CancleButton = Build.Button("CancleButton", t, "取消", d.OpenDTMain);
            return d;
        }

        public static DLFuelStore FuelStore(Transform root)
        {
            // This mirrors CoinStore: the same dialog setup and buttons, with TxFuelCount in place
            // of TxCoinCount.
            DLFuelStore d = DialogObject<DLFuelStore>("FuelStore", root);
            Transform t = d.transform;
            d.TitleContent = "今日兑换燃料：";
            d.Title = Label("Title", t);
            d.TxDiamCount = Label("TxDiamCount", t);
            d.TxFuelCount = Label("TxFuelCount", t);
            d.OKButton = Build.Button("OKButton", t, "兑换", d.OnOK);
            d.CancleButton = Build.Button("CancleButton", t, "取消", d.OpenDTMain);
            return d;
        }
    }
}
