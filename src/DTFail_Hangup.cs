/*
 * Failure window for a hang-up run. It shows the diamond cost of an ultra enhance, sets up its
 * popup tip module during Init, and handles the button callbacks. Restart resets the game and
 * closes the window. Return and jump-to-hangar set BBase.MY.DefaultWindow and exit the level, in
 * opposite orders. Ultra enhance starts a purchase whose callback, SellBack_SI, performs the
 * upgrade and reports the outcome.
 */
using NL.U3D.UI.WindowFram;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DTFail_Hangup : DeskTop 
    {
        public Text UltraEnhanceDiamCostTex;
        public ICSoundEFF Mod_SE_Click;
        public ICSoundEFF Mod_SE_Return;
        private BUIFailPopupTipMod mPopupTipMod;

        /// <summary>
        /// Refreshes the cost label each time the window is enabled; it needs a current fighter.
        /// </summary>
        private void OnEnable()
        {
            if (UltraEnhanceDiamCostTex != null)
            {
                UltraEnhanceDiamCostTex.text = string.Format("{0}", BBase.MY.NowMyRole.NowFighter.UltraEnhanceRMBCost);
            }
        }
        /// <summary>
        /// Modules are gathered here before the base Init enumerator is returned, so mPopupTipMod
        /// is ready before that enumerator runs.
        /// </summary>
        protected override IEnumerator<int> Init()
        {
            this.InitAllUIModule();
            return base.Init();
        }
        public override void InitAllUIModule()
        {
            base.InitAllUIModule();
            // If the window has no such module, mPopupTipMod stays null and setup is skipped.
            mPopupTipMod = this.GetModuleByType<BUIFailPopupTipMod>();

            if (mPopupTipMod != null)
            {
                mPopupTipMod.InitBaseMoudle(this);
            }
        }

        public void OnJumpHangarWindow()
        {
            BGCenter.Exit();
            BBase.MY.DefaultWindow = EDTWindowType.EDT_MS_Hangar;
            if (Mod_SE_Click != null)
            {
                ICSoundPlayer.Instance.PlaySound(Mod_SE_Click);
            }
        }
        public void OnUltraEnhanceFighter()
        {
            if (Mod_SE_Click != null)
            {
                ICSoundPlayer.Instance.PlaySound(Mod_SE_Click);
            }
            BMyFighter FIGHTER = BBase.MY.NowMyRole.NowFighter;
                // The outcome comes back through SellBack_SI rather than as a return value.
                BBase.MY.BuyEnhanceNNBBB(FIGHTER.UltraEnhanceRMBCost, new CALLBACK_OnGetItem(SellBack_SI));
        }

        /// <summary>
        /// Does nothing when the purchase fails. On success it asks UpgradeCenter to ultra-enhance
        /// the current plane. A data error only logs a warning, not enough diamonds and success
        /// each show a message, and other results are silent.
        /// </summary>
        private void SellBack_SI(bool _IsSellOK, BDItemGroup _ig)
        {
            if (_IsSellOK)
            {
                BuyResultType result = BBase.MY.UpgradeCenter.UltraEnhanceFighter(BBase.MY.NowMyRole.NowFighter.PlaneID);
                switch (result)
                {
                    case BuyResultType.brtDataError:
                        UnityEngine.Debug.LogWarning("DataError");
                        break;
                    case BuyResultType.brtNoEnoughDiam:
                        DTRoot.ROOT.ShowMessage("钻石不足");
                        break;
                    case BuyResultType.brtSuccess:
                        DTRoot.ROOT.ShowMessage("强化成功");
                        break;
                    default:
                        break;
                }
            }
        }

        public void OnRestartBt()
        {
            BGCenter.GameReset();
            if (Mod_SE_Click != null)
            {
                ICSoundPlayer.Instance.PlaySound(Mod_SE_Click);
            }
            CloseWindow();
        }
        public void OnReturnBt()
        {
            // DefaultWindow is set before Exit here, whereas OnJumpHangarWindow sets it after
            // Exit.
            BBase.MY.DefaultWindow = EDTWindowType.EDT_MS_Ligeance;
            BGCenter.Exit();
            if (Mod_SE_Return != null)
            {
                ICSoundPlayer.Instance.PlaySound(Mod_SE_Return);
            }
        }


        /// <summary>
        /// Same result handling as SellBack_SI, for a callback signature that also carries PayData
        /// and a message; neither of those is read.
        /// </summary>
        private void SellBack(PayData _Data, bool _IsSellOK, string _Msg)
        {
            if (_IsSellOK)
            {
                BuyResultType result = BBase.MY.UpgradeCenter.UltraEnhanceFighter(BBase.MY.NowMyRole.NowFighter.PlaneID);
                switch (result)
                {
                    case BuyResultType.brtDataError:
                        UnityEngine.Debug.LogWarning("DataError");
                        break;
                    case BuyResultType.brtNoEnoughDiam:
                        DTRoot.ROOT.ShowMessage("钻石不足");
                        break;
                    case BuyResultType.brtSuccess:
                        DTRoot.ROOT.ShowMessage("强化成功");
                        break;
                    default:
                        break;
                }
            }
        }
    }
