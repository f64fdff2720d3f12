/*
 * Drives the fighter attack-enhancement panel. On an hmtUpPlaneShow message it reads a fighter
 * definition and an optional owned record from indexes 2 and 3. For an owned fighter it shows the
 * current and next firepower, shows the enhance and enhance-most buttons with gold costs unless
 * the level equals the maximum, and compares three gem counts in the bag against the next cost.
 * For an unowned fighter it previews levels 1 and 2 from the table, hides both enhance buttons and
 * compares the bag against the level-1 spend. Button handlers play sounds, and only Enhance sends
 * a message to the parent window.
 */
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.UI;
using NL.U3D.UI.WindowFram;
using UnityEngine.Events;
using NL.Core.HotUpdate;

public class BUIHangarUpPlaneAttMod : BUIHangarBaseUPMod
{
    public Button CloseBtn;

    public Text LowGemInfoTex;

    public Button LowGemPlusBtn;

    public Text IntermediateGemInfoTex;

    public Button IntermediateGemPlusBtn;

    public Text SeniorGemInfoTex;

    public Button SeniorGemPlusBtn;

    public Text CurAdditionTex;

    public Text NexAdditionTex;

    public Button EnhanceBtn;

    public Text EnhanceCostTex;

    public Button EnhanceMostBtn;

    public Text EnhanceMostCostTex;

    public Color LackClr;

    public Color EnoughClr;

    public ICSoundEFF Mod_SE_NormalBt;

    public ICSoundEFF Mod_SE_ReturnBt;

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Every component message is relayed unchanged to the parent window after base handling.
    /// </summary>
    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
        if (m_ParentWindow != null)
        {
            m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
        }
    }

    public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        // Only hmtUpPlaneShow is handled; the base call after the switch runs for every message
        // type.
        switch ((UIHangarData.HangarMsgType)_HParam)
        {
            case UIHangarData.HangarMsgType.hmtUpPlaneShow:
                UpPlaneShowMsg(_Data);
                break;
            default:
                break;
        }
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
    }

    public void OnClickClose()
    {
        if (Mod_SE_ReturnBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_ReturnBt);
        }
        if (m_ParentWindow != null)
        {
            // The cast throws InvalidCastException if the parent window is not a BUIHangarWindow.
            CloseMod(((BUIHangarWindow)m_ParentWindow).OnPlaneAttackModClose);
        }
    }

    /// <summary>
    /// The three gem plus handlers only play the click sound and send no message.
    /// </summary>
    public void OnClickLowGemPlus()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
    }

    public void OnClickIntermediateGemPlus()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
    }

    public void OnClickSeniorGemPlus()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
    }

    public void OnClickEnhance()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
        if (m_ParentWindow != null)
        {
            m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)UIHangarData.HangarMsgType.hmtUpPlaneAttEnhanceClick, 0, null);
        }
    }

    /// <summary>
    /// Enhance-most only plays the click sound; unlike OnClickEnhance, it sends nothing to the
    /// parent window.
    /// </summary>
    public void OnClickEnhanceMost()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
    }

    private void UpPlaneShowMsg(object[] _Data)
    {
        if (_Data != null)
        {
            // Indexes 2 and 3 are read, while the hero module reads 0 and 1 for the same message
            // type, so the array needs at least four elements.
            BHFighter tmpFighter = _Data[2] as BHFighter;
            BMyFighter tmpMyFighter = _Data[3] as BMyFighter;
            if (tmpFighter != null)
            {
                if (tmpMyFighter != null)
                {
                    if (CurAdditionTex != null)
                    {
                        // "f2" gives two decimals, e.g. a point of 1.5 shows as "1.50".
                        CurAdditionTex.text = string.Format("火力值 ： {0}", tmpMyFighter.ATTInfo.point.ToString("f2"));
                    }
                    // The next row is looked up at LV_ATT + 1; if it is null, NexAdditionTex keeps
                    // whatever text an earlier show left in it.
                    BHFighterEnhance tmpFighterEnhance = BBase.HANGAR.GetPlaneATTEnhance(tmpMyFighter.PlaneID, tmpMyFighter.LV_ATT + 1);
                    if (tmpFighterEnhance != null)
                    {
                        if (NexAdditionTex != null)
                        {
                            NexAdditionTex.text = string.Format("下一级 ： {0}", tmpFighterEnhance.point.ToString("f2"));
                        }
                    }
                    // The buttons are shown for every level that is not equal to ATTInfo.max, e.g.
                    // LV_ATT 5 with max 5 hides them and clears both cost texts.
                    if (tmpMyFighter.LV_ATT != tmpMyFighter.ATTInfo.max)
                    {
                        if (EnhanceBtn != null)
                        {
                            EnhanceBtn.gameObject.SetActive(true);
                        }
                        if (EnhanceCostTex != null)
                        {
                            // Both costs come from the owned record's cost groups, and only their
                            // gold entry is shown.
                            EnhanceCostTex.text = string.Format("{0}", tmpMyFighter.ATTEnhanceCost.GetItemCount((int)UIHangarEnterData.PublicItemType.witGold));
                        }
                        if (EnhanceMostBtn != null)
                        {
                            EnhanceMostBtn.gameObject.SetActive(true);
                        }
                        if (EnhanceMostCostTex != null)
                        {
                            EnhanceMostCostTex.text = string.Format("{0}", tmpMyFighter.ATTEnhanceMostCost.GetItemCount((int)UIHangarEnterData.PublicItemType.witGold));
                        }
                    }
                    else
                    {
                        if (EnhanceBtn != null)
                        {
                            EnhanceBtn.gameObject.SetActive(false);
                        }
                        if (EnhanceCostTex != null)
                        {
                            EnhanceCostTex.text = string.Empty;
                        }
                        if (EnhanceMostBtn != null)
                        {
                            EnhanceMostBtn.gameObject.SetActive(false);
                        }
                        if (EnhanceMostCostTex != null)
                        {
                            EnhanceMostCostTex.text = string.Empty;
                        }
                    }
                    if (LowGemInfoTex != null)
                    {
                        // The lack colour applies only when the bag holds strictly fewer than the
                        // cost, e.g. 3 held against 3 required counts as enough.
                        if (BBase.MY.MyBag.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightCommon) < tmpMyFighter.ATTEnhanceCost.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightCommon))
                        {
                            LowGemInfoTex.color = LackClr;
                        }
                        else
                        {
                            LowGemInfoTex.color = EnoughClr;
                        }
                        // The text reads bag count / required count for the common gem item in the
                        // single-step cost.
                        LowGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightCommon), tmpMyFighter.ATTEnhanceCost.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightCommon));
                    }
                    if (IntermediateGemInfoTex != null)
                    {
                        if (BBase.MY.MyBag.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightRare) < tmpMyFighter.ATTEnhanceCost.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightRare))
                        {
                            IntermediateGemInfoTex.color = LackClr;
                        }
                        else
                        {
                            IntermediateGemInfoTex.color = EnoughClr;
                        }
                        IntermediateGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightRare), tmpMyFighter.ATTEnhanceCost.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightRare));
                    }
                    if (SeniorGemInfoTex != null)
                    {
                        if (BBase.MY.MyBag.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightEpic) < tmpMyFighter.ATTEnhanceCost.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightEpic))
                        {
                            SeniorGemInfoTex.color = LackClr;
                        }
                        else
                        {
                            SeniorGemInfoTex.color = EnoughClr;
                        }
                        SeniorGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightEpic), tmpMyFighter.ATTEnhanceCost.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightEpic));
                    }
                }
                else
                {
                    // int.Parse throws FormatException if the fighter's id string is not a whole
                    // number.
                    BHFighterEnhance tmpFighterEnhance = BBase.HANGAR.GetPlaneATTEnhance(int.Parse(tmpFighter.id), 1);
                    BDItemGroup tmpItemGroup = null;
                    if (tmpFighterEnhance != null)
                    {
                        tmpItemGroup = BDItemGroup.CreateFromStr(tmpFighterEnhance.spend, ';');
                    }
                    else
                    {
                        // A missing level-1 row falls back to a group built from an empty string,
                        // so the gem comparisons below still have a group to query.
                        tmpItemGroup = BDItemGroup.CreateFromStr(string.Empty, ';');
                    }
                    // The same level-1 row is fetched again to display the current firepower; a
                    // null row leaves CurAdditionTex unchanged.
                    BHFighterEnhance tmpCurFighterEnhance = BBase.HANGAR.GetPlaneATTEnhance(int.Parse(tmpFighter.id), 1);
                    if (tmpCurFighterEnhance != null)
                    {
                        if (CurAdditionTex != null)
                        {
                            CurAdditionTex.text = string.Format("火力值 ： {0}", tmpCurFighterEnhance.point.ToString("f2"));
                        }
                    }
                    // Level 2 is the preview for an unowned fighter.
                    BHFighterEnhance tmpNexFighterEnhance = BBase.HANGAR.GetPlaneATTEnhance(int.Parse(tmpFighter.id), 2);
                    if (tmpNexFighterEnhance != null)
                    {
                        if (NexAdditionTex != null)
                        {
                            NexAdditionTex.text = string.Format("下一级 ： {0}", tmpNexFighterEnhance.point.ToString("f2"));
                        }
                    }
                    // An unowned fighter cannot be enhanced, so both buttons are hidden and their
                    // cost texts cleared.
                    if (EnhanceBtn != null)
                    {
                        EnhanceBtn.gameObject.SetActive(false);
                    }
                    if (EnhanceCostTex != null)
                    {
                        EnhanceCostTex.text = string.Format(string.Empty);
                    }
                    if (EnhanceMostBtn != null)
                    {
                        EnhanceMostBtn.gameObject.SetActive(false);
                    }
                    if (EnhanceMostCostTex != null)
                    {
                        EnhanceMostCostTex.text = string.Format(string.Empty);
                    }
                    if (LowGemInfoTex != null)
                    {
                        // Here the bag is compared against the level-1 spend instead of an owned
                        // record's cost, using the same strictly-less rule for the lack colour.
                        if (BBase.MY.MyBag.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightCommon) < tmpItemGroup.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightCommon))
                        {
                            LowGemInfoTex.color = LackClr;
                        }
                        else
                        {
                            LowGemInfoTex.color = EnoughClr;
                        }
                        LowGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightCommon), tmpItemGroup.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightCommon));
                    }
                    if (IntermediateGemInfoTex != null)
                    {
                        if (BBase.MY.MyBag.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightRare) < tmpItemGroup.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightRare))
                        {
                            IntermediateGemInfoTex.color = LackClr;
                        }
                        else
                        {
                            IntermediateGemInfoTex.color = EnoughClr;
                        }
                        IntermediateGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightRare), tmpItemGroup.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightRare));
                    }
                    if (SeniorGemInfoTex != null)
                    {
                        if (BBase.MY.MyBag.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightEpic) < tmpItemGroup.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightEpic))
                        {
                            SeniorGemInfoTex.color = LackClr;
                        }
                        else
                        {
                            SeniorGemInfoTex.color = EnoughClr;
                        }
                        SeniorGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightEpic), tmpItemGroup.GetItemCount((int)UIHangarEnterData.PublicItemType.witSightEpic));
                    }
                }
            }
        }
    }
}
