/*
 * Confirm button of the fail popup. On click it plays its sound if one is set, then reports code 2
 * to its parent module, which BUIFailPopupTipMod treats as a request to close.
 */
using UIHangarData;
using UnityEngine;
using UnityEngine.UI;

    public class BUIFailPopupTipModConfirmBtn : BUIBaseButtonComponent
    {
        public ICSoundEFF Mod_SE_Normal;

        public override void OnInit(BUIBaseModule _ParentModule, object[] _Data)
        {
            base.OnInit(_ParentModule,_Data);
        }

        public override void CallComponentDo(string _Msg, int _HParam,int _LParam, object[] _Data)
        {
            base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
        }

        protected override void OnClick()
        {
            base.OnClick();
            if (Mod_SE_Normal != null)
            {
                ICSoundPlayer.Instance.PlaySound(Mod_SE_Normal);
            }
            m_ParentModule.OnComponentCall(this, string.Empty, 2, 0, null);
        }
    }
