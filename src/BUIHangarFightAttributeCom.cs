/*
 * Shows the level and upgrade cost of one fighter attribute, chosen by AttriComType, and passes
 * enhance clicks up to the parent module. The parent module drives it through CallComponentDo. An
 * hmtUpPlaneShow message carries a BHFighter and a BMyFighter in _Data, and UpPlaneShowMsg uses
 * them to set the level text and the lock and max markers. ShowCostItem then rebuilds the cost
 * entries under ContentRt from a spend string. mCostItemList keeps the spawned cost items between
 * messages, so each rebuild can destroy the old ones and OnClickEnhance can play their effects.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class BUIHangarFightAttributeCom : BUIBaseComponent
{
    /// <summary>
    /// Set in the inspector. It picks which pair of fields this instance reads (LV_ATT/ATTInfo,
    /// LV_HP/HPInfo or LV_CRT/CRTInfo) and which enhance request it sends. Any other value sends
    /// nothing on click and skips the level text and the cost items.
    /// </summary>
    public EFightAttribureComType AttriComType;
    public Text AttriLevelTx;
    public GameObject IsLockGo;
    public GameObject IsMaxGo;
    public Button AttributeEnhanceBtn;                // 属性强化按钮
    /// <summary>
    /// This template is cloned once per spend entry by ShowCostItem. Without it, or without
    /// ContentRt, no cost items are built.
    /// </summary>
    public BUIHangarCostItem Mod_CostItemPrefab;
    public RectTransform ContentRt;

    public ICSoundEFF Mod_SE_NormalBt;

    /// <summary>
    /// Holds the cost items from the last ShowCostItem call. It is created lazily and cleared and
    /// refilled on every rebuild.
    /// </summary>
    private List<BUIHangarCostItem> mCostItemList;
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="_ParentModule"></param>
    /// <param name="_Data"></param>
    public override void OnInit(BUIBaseModule _ParentModule, object[] _Data)
    {
        base.OnInit(_ParentModule, _Data);
    }

    /// <summary>
    /// 组件回调
    /// </summary>
    /// <param name="_Msg"></param>
    /// <param name="_HParam"></param>
    /// <param name="_LParam"></param>
    /// <param name="_Data"></param>
    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);

        // Base handling runs first, then the message is routed by its high parameter.
        DealWithMsg(_Msg, _HParam, _LParam, _Data);
    }

    /// <summary>
    /// 点击强化按钮
    /// </summary>
    public void OnClickEnhance()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }

        // Maps the attribute type to its enhance request. The request is carried only by the
        // component type number, with an empty message string.
        switch (AttriComType)
        {
            case EFightAttribureComType.fatAtt:
                {
                    m_ParentModule.OnComponentCall(this, string.Empty, (int)UIHangarData.HangarComponentType.hctFightAticleAttEnh);
                }
                break;
            case EFightAttribureComType.fatHp:
                {
                    m_ParentModule.OnComponentCall(this, string.Empty, (int)UIHangarData.HangarComponentType.hctFightAticleHpEnh);
                }
                break;
            case EFightAttribureComType.fatCrt:
                {
                    m_ParentModule.OnComponentCall(this, string.Empty, (int)UIHangarData.HangarComponentType.hctFightAticleCrtEnh);
                }
                break;
            default:
                break;
        }

        // After the request is passed to the parent, every listed cost item plays its effect.
        // Entries whose game object is gone are skipped.
        if (mCostItemList != null)
        {
            foreach (var item in mCostItemList)
            {
                if (item.gameObject == null)
                {
                    continue;
                }
                item.PlayEffect();
            }
        }
    }

    #region 消息处理
    /// <summary>
    /// 消息处理
    /// </summary>
    /// <param name="_Msg"></param>
    /// <param name="_HParam"></param>
    /// <param name="_LParam"></param>
    /// <param name="_Data"></param>
    private void DealWithMsg(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        // _HParam carries the message type, and _Msg and _LParam are not read. Only hmtUpPlaneShow
        // is handled; any other type does nothing.
        UIHangarData.HangarMsgType _MsgType = (UIHangarData.HangarMsgType)_HParam;

        switch (_MsgType)
        {
            case UIHangarData.HangarMsgType.hmtUpPlaneShow:
                {
                    UpPlaneShowMsg(_Data);
                }
                break;          
        }
    }

    /// <summary>
    /// 上飞机信息，展示
    /// </summary>
    /// <param name="_Data"></param>
    private void UpPlaneShowMsg(object[] _Data)
    {
        // _Data holds a BHFighter in slot 0 and a BMyFighter in slot 1. A null array changes
        // nothing, and a null BMyFighter takes the locked branch below.
        if (_Data == null)
        {
            return;
        }

        var tmpFighter = _Data[0] as BHFighter;
        var tmpMyFighter = _Data[1] as BMyFighter;

        // For an owned fighter, hide the lock marker and enable the button, then show the chosen
        // attribute's level.
        if (tmpMyFighter != null)
        {
            if (IsLockGo != null)
            {
                IsLockGo.SetActive(false);
            }

            if (AttributeEnhanceBtn != null)
            {
                AttributeEnhanceBtn.enabled = true;
            }
            switch (AttriComType)
            {
                case EFightAttribureComType.fatAtt:
                    {
                        if (AttriLevelTx != null)
                        {
                            AttriLevelTx.text = string.Format("Lv.{0}", tmpMyFighter.LV_ATT);
                        }

                        if (AttributeEnhanceBtn != null)
                        {
                            // The button and cost area stay visible while the level differs from
                            // ATTInfo.max, and IsMaxGo shows only when the two are equal. For
                            // example, LV_ATT 5 with max 10 shows the button and costs, while
                            // LV_ATT 10 shows the max marker instead.
                            AttributeEnhanceBtn.gameObject.SetActive(tmpMyFighter.LV_ATT != tmpMyFighter.ATTInfo.max);
                        }

                        if (ContentRt != null)
                        {
                            ContentRt.gameObject.SetActive(tmpMyFighter.LV_ATT != tmpMyFighter.ATTInfo.max);              
                        }

                        if (IsMaxGo != null)
                        {
                            IsMaxGo.SetActive(tmpMyFighter.LV_ATT == tmpMyFighter.ATTInfo.max);
                        }

                        // Costs are rebuilt even at max level, while ContentRt is hidden.
                        ShowCostItem(tmpMyFighter.ATTInfo.spend);
                    }
                    break;
                case EFightAttribureComType.fatHp:
                    {
                        if (AttriLevelTx != null)
                        {
                            AttriLevelTx.text = string.Format("Lv.{0}", tmpMyFighter.LV_HP);
                        }

                        if (AttributeEnhanceBtn != null)
                        {
                            // Same visibility rule as the attack branch, checked against
                            // HPInfo.max.
                            AttributeEnhanceBtn.gameObject.SetActive(tmpMyFighter.LV_HP != tmpMyFighter.HPInfo.max);
                        }

                        if (ContentRt != null)
                        {
                            ContentRt.gameObject.SetActive(tmpMyFighter.LV_HP != tmpMyFighter.HPInfo.max);
                        }

                        if (IsMaxGo != null)
                        {
                            IsMaxGo.SetActive(tmpMyFighter.LV_HP == tmpMyFighter.HPInfo.max);
                        }

                        ShowCostItem(tmpMyFighter.HPInfo.spend);
                    }
                    break;
                case EFightAttribureComType.fatCrt:
                    {
                        if (AttriLevelTx != null)
                        {
                            AttriLevelTx.text = string.Format("Lv.{0}", tmpMyFighter.LV_CRT);
                        }

                        if (AttributeEnhanceBtn != null)
                        {
                            // Same visibility rule, checked against CRTInfo.max.
                            AttributeEnhanceBtn.gameObject.SetActive(tmpMyFighter.LV_CRT != tmpMyFighter.CRTInfo.max);
                        }

                        if (ContentRt != null)
                        {
                            ContentRt.gameObject.SetActive(tmpMyFighter.LV_CRT != tmpMyFighter.CRTInfo.max);
                        }

                        if (IsMaxGo != null)
                        {
                            IsMaxGo.SetActive(tmpMyFighter.LV_CRT == tmpMyFighter.CRTInfo.max);
                        }

                        ShowCostItem(tmpMyFighter.CRTInfo.spend);
                    }
                    break;
            }
        }
        else
        { // 飞机未解锁
            
            // For a locked fighter, only the lock marker shows and the Button component is
            // disabled. Cost items are still rebuilt below while ContentRt is hidden.
            if (IsLockGo != null)
            {
                IsLockGo.SetActive(true);
            }

            if (IsMaxGo != null)
            {
                IsMaxGo.SetActive(false);
            }

            if (ContentRt != null)
            {
                ContentRt.gameObject.SetActive(false);
            }
            if (AttributeEnhanceBtn != null)
            {
                AttributeEnhanceBtn.enabled = false;
            }
            // With no ownership data, the spend string comes from the Value of the first entry in
            // this attribute's enhance collection. A null Value leaves the previous cost items in
            // place.
            if (tmpFighter != null)
            {
                switch (AttriComType)
                {
                    case EFightAttribureComType.fatAtt:
                        {
                            var tmpEnchance = tmpFighter.ATTEnhance.First();
                            if (tmpEnchance.Value != null)
                            {
                                ShowCostItem(tmpEnchance.Value.spend);
                            }
                        }
                        break;
                    case EFightAttribureComType.fatHp:
                        {
                            var tmpEnchance = tmpFighter.HPEnhance.First();
                            if (tmpEnchance.Value != null)
                            {
                                ShowCostItem(tmpEnchance.Value.spend);
                            }
                        }
                        break;
                    case EFightAttribureComType.fatCrt:
                        {
                            var tmpEnchance = tmpFighter.CRTEnhance.First();
                            if (tmpEnchance.Value != null)
                            {
                                ShowCostItem(tmpEnchance.Value.spend);
                            }
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 显示消耗物品子物体
    /// </summary>
    /// <param name="_Spend"></param>
    private void ShowCostItem(string _Spend)
    {
        // Both the template and the container are required. If either is missing, the method
        // returns before anything is cleared, so the previous items stay.
        if (ContentRt == null || Mod_CostItemPrefab == null)
        {
            return;
        }
        if (mCostItemList == null)
        {
            mCostItemList = new List<BUIHangarCostItem>();
        }

        // Old items are destroyed and removed before new ones are built, so repeated messages
        // don't stack entries.
        if (mCostItemList.Count > 0)
        {
            foreach (var item in mCostItemList)
            {
                if (item == null)
                {
                    continue;
                }
                GameObject.Destroy(item.gameObject);
            }
            mCostItemList.Clear();
        }
    
        // Parses the spend string into an item group, and a null group leaves the list empty. Each
        // non-null entry becomes one cloned cost item. It gets the container, the item ID, the
        // required count and the amount currently in the bag.
        var tmpItemGroup = BDItemGroup.CreateFromStr(_Spend);
        if (tmpItemGroup != null)
        {
            foreach (var tmpItem in tmpItemGroup.AsArry)
            {
                if(tmpItem == null)
                {
                    continue;
                }
                var tmpCostItem = GameObject.Instantiate(Mod_CostItemPrefab);
                if (tmpCostItem != null)
                {
                    int tmpItemCount = BBase.MY.MyBag.GetItemCount(tmpItem.ID);
                    tmpCostItem.InitItem(ContentRt, tmpItem.ID, tmpItem.Count, tmpItemCount);
                    mCostItemList.Add(tmpCostItem);
                }
            }
        }
    }
    #endregion
}
