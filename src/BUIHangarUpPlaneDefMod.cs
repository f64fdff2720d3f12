/*
 * Module that shows a plane's HP enhance point, three have/need counters and two enhance buttons
 * with costs, which it shows or hides, when it receives hmtUpPlaneShow. The message array supplies
 * the catalogue fighter at index 2 and the owned fighter at index 3. Values come from BBase.HANGAR
 * HP enhance entries, and held counts come from BBase.MY.MyBag. Every message a child sends, plus
 * the enhance button's hmtHpEnhance, goes up to the parent window through OnUIModuleCall. Closing
 * hands BUIHangarWindow.OnPlaneDefenseModClose to CloseMod.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIHangarUpPlaneDefMod : BUIHangarBaseUPMod
{
    #region Attribute

    // ADD INFO

    public Button CloseBtn;
    public Text LowGemInfoTex;
    public Button LowGemPlusBtn;
    public Text IntermediateGemInfoTex;
    public Button IntermediateGemPlusBtn;
    public Text SeniorGemInfoTex;
    public Button SeniorGemPlusBtn;

    // DEFENSE
    public Text CurAdditionTex;
    /// <summary>
    /// Shows the point of the next HP enhance entry, printed with two decimals.
    /// </summary>
    public Text NexAdditionTex;

    // BUTTON
    public Button EnhanceBtn;
    /// <summary>
    /// Shows key 100 of HPEnhanceCost. Both the button and this text are hidden or blanked when
    /// LV_HP equals HPInfo.max, or when no owned fighter is given.
    /// </summary>
    public Text EnhanceCostTex;
    public Button EnhanceMostBtn;
    /// <summary>
    /// Shows key 100 of HPEnhanceMostCost. The counters never use this cost group.
    /// </summary>
    public Text EnhanceMostCostTex;

    // COLOR
    public Color LackClr;
    /// <summary>
    /// LackClr marks a counter whose bag count is below the single-step cost. EnoughClr is used
    /// otherwise, so an exact match counts as enough.
    /// </summary>
    public Color EnoughClr;
    
    //声音&动效
    public ICSoundEFF Mod_SE_NormalBt;
    /// <summary>
    /// OnClickClose plays the return sound and every other click handler here plays the normal
    /// sound. Either may be null to stay silent.
    /// </summary>
    public ICSoundEFF Mod_SE_ReturnBt;

    #endregion

    #region MonoBehaviour functions

    protected override void Awake()
    {
        base.Awake();
    }

    #endregion

    #region Event Handler
    /// <summary>
    /// Unlike the break module, this forwards every message from a child to the parent window after
    /// the base handling, whatever its type.
    /// </summary>
    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);

        if (m_ParentWindow != null)
        {
            m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
        }
    }

    /// <summary>
    /// The refresh for hmtUpPlaneShow runs before the base call. Every other type reaches only the
    /// base.
    /// </summary>
    public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        UIHangarData.HangarMsgType enmType = (UIHangarData.HangarMsgType)_HParam;
        switch (enmType)
        {
            case UIHangarData.HangarMsgType.hmtUpPlaneShow:
                UpPlaneShowMsg(_Data);
                break;
        }

        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
    }

    #region Btn Events

    // BASE BTN
    public void OnClickClose()
    {
        if (Mod_SE_ReturnBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_ReturnBt);
        }

        if (m_ParentWindow != null)
        {
            // This assumes m_ParentWindow is a BUIHangarWindow. The as cast yields null for any
            // other window type.
            CloseMod((m_ParentWindow as BUIHangarWindow).OnPlaneDefenseModClose);
        }
    }

    // GEN INFO
    public void OnClickLowGemPlus()
    {
        // The three plus handlers only play the click sound and send no message.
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

    // ENHANCE BTN
    public void OnClickEnhance()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }

        if (m_ParentWindow != null)
        {
            // This sends hmtHpEnhance straight to the window, the same type that
            // BUIHangarUpPlaneDefEnhanceBtn routes through this module.
            m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)UIHangarData.HangarMsgType.hmtHpEnhance, 0, null);
        }
    }

    public void OnClickEnhanceMost()
    {
        // The most-enhance click only plays the click sound. No message is sent.
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }

    }

    #endregion

    #endregion

    #region Data Refresh
    /// <summary>
    /// When _Data is non-null it needs at least four entries. A null array, or anything other than
    /// a BHFighter at index 2, changes nothing. The owned-fighter branch reads live levels and
    /// costs. The other branch reads level-1 and level-2 table entries and hides the enhance
    /// buttons.
    /// </summary>
    private void UpPlaneShowMsg(object[] _Data)
    {
        if (_Data != null)
        {
            BHFighter plane = _Data[2] as BHFighter;
            BMyFighter curMyFighter = _Data[3] as BMyFighter;
            if (plane != null)
            {
                if (curMyFighter != null)
                {
                    if (CurAdditionTex != null)
                    {
                        // The point is printed with two decimals, so 12.5 becomes "12.50".
                        CurAdditionTex.text = string.Format("防御值 ： {0}", curMyFighter.HPInfo.point.ToString("f2"));
                    }
                    // The next entry follows LV_HP, not the cap: at LV_HP 3 it reads entry 4. If
                    // no entry exists, NexAdditionTex keeps whatever it already showed.
                    BHFighterEnhance nextEnhance = BBase.HANGAR.GetPlaneHPEnhance(curMyFighter.PlaneID, curMyFighter.LV_HP + 1);
                    if (nextEnhance != null)
                    {
                        if (NexAdditionTex != null)
                        {
                            NexAdditionTex.text = string.Format("下一级 ： {0}", nextEnhance.point.ToString("f2"));
                        }
                    }

                    // The buttons appear only while LV_HP differs from HPInfo.max. LV_HP 3 with
                    // max 10 shows both buttons with their costs; 10 and 10 hides both and blanks
                    // their costs.
                    if (curMyFighter.LV_HP != curMyFighter.HPInfo.max)
                    {
                        if (EnhanceBtn != null)
                        {
                            EnhanceBtn.gameObject.SetActive(true);
                        }

                        if (EnhanceCostTex != null)
                        {
                            EnhanceCostTex.text = string.Format("{0}", curMyFighter.HPEnhanceCost.GetItemCount(100));
                        }
                        if (EnhanceMostBtn != null)
                        {
                            EnhanceMostBtn.gameObject.SetActive(true);
                        }
                        if (EnhanceMostCostTex != null)
                        {
                            EnhanceMostCostTex.text = string.Format("{0}", curMyFighter.HPEnhanceMostCost.GetItemCount(100));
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
                            // Formatting an empty format string yields an empty text, which blanks
                            // the cost.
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
                    }
                    
                    if (LowGemInfoTex != null)
                    {
                        // All three counters compare the bag against the single-step
                        // HPEnhanceCost. A bag of 2 against a cost of 4 shows "2 / 4" in LackClr.
                        if (BBase.MY.MyBag.GetItemCount(103) < curMyFighter.HPEnhanceCost.GetItemCount(103))
                        {
                            LowGemInfoTex.color = LackClr;
                        }
                        else
                        {
                            LowGemInfoTex.color = EnoughClr;
                        }
                        LowGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount(103), curMyFighter.HPEnhanceCost.GetItemCount(103));
                    }

                    if (IntermediateGemInfoTex != null)
                    {
                        // Same comparison and "have / need" text for key 104.
                        if (BBase.MY.MyBag.GetItemCount(104) < curMyFighter.HPEnhanceCost.GetItemCount(104))
                        {
                            IntermediateGemInfoTex.color = LackClr;
                        }
                        else
                        {
                            IntermediateGemInfoTex.color = EnoughClr;
                        }
                        IntermediateGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount(104), curMyFighter.HPEnhanceCost.GetItemCount(104));
                    }

                    if (SeniorGemInfoTex != null)
                    {
                        // Same comparison and "have / need" text for key 105.
                        if (BBase.MY.MyBag.GetItemCount(105) < curMyFighter.HPEnhanceCost.GetItemCount(105))
                        {
                            SeniorGemInfoTex.color = LackClr;
                        }
                        else
                        {
                            SeniorGemInfoTex.color = EnoughClr;
                        }
                        SeniorGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount(105), curMyFighter.HPEnhanceCost.GetItemCount(105));
                    }
                }
                else
                {
                    // Branch with no owned fighter: plane.id must parse as an int. The cost is
                    // built from the level-1 entry's spend string split on ';'. When the entry is
                    // missing, the cost is built from an empty string instead.
                    BHFighterEnhance firstEnhance = BBase.HANGAR.GetPlaneHPEnhance(int.Parse(plane.id), 1);
                    BDItemGroup firstCost = null;
                    if (firstEnhance != null)
                    {
                        firstCost = BDItemGroup.CreateFromStr(firstEnhance.spend, ';');
                    }
                    else
                    {
                        firstCost = BDItemGroup.CreateFromStr(string.Empty, ';');
                    }

                    if (LowGemInfoTex != null)
                    {
                        // Same key-103 rule, measured against the level-1 cost.
                        if (BBase.MY.MyBag.GetItemCount(103) < firstCost.GetItemCount(103))
                        {
                            LowGemInfoTex.color = LackClr;
                        }
                        else
                        {
                            LowGemInfoTex.color = EnoughClr;
                        }
                        LowGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount(103), firstCost.GetItemCount(103));
                    }


                    if (IntermediateGemInfoTex != null)
                    {
                        // Same key-104 rule, measured against the level-1 cost.
                        if (BBase.MY.MyBag.GetItemCount(104) < firstCost.GetItemCount(104))
                        {
                            IntermediateGemInfoTex.color = LackClr;
                        }
                        else
                        {
                            IntermediateGemInfoTex.color = EnoughClr;
                        }
                        IntermediateGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount(104), firstCost.GetItemCount(104));
                    }

                    if (SeniorGemInfoTex != null)
                    {
                        // Same key-105 rule, measured against the level-1 cost.
                        if (BBase.MY.MyBag.GetItemCount(105) < firstCost.GetItemCount(105))
                        {
                            SeniorGemInfoTex.color = LackClr;
                        }
                        else
                        {
                            SeniorGemInfoTex.color = EnoughClr;
                        }
                        SeniorGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount(105), firstCost.GetItemCount(105));
                    }

                    // The level-1 entry is fetched a second time for the current value. If it is
                    // missing, CurAdditionTex keeps its earlier text.
                    BHFighterEnhance firstPointEnhance = BBase.HANGAR.GetPlaneHPEnhance(int.Parse(plane.id), 1);
                    if (firstPointEnhance != null)
                    {
                        if (CurAdditionTex != null)
                        {
                            CurAdditionTex.text = string.Format("防御值 ： {0}", firstPointEnhance.point.ToString("f2"));
                        }
                    }
                    // Level 2 is the next value here, which matches LV_HP + 1 for a fighter at
                    // level 1.
                    BHFighterEnhance nextEnhance = BBase.HANGAR.GetPlaneHPEnhance(int.Parse(plane.id), 2);
                    if (nextEnhance != null)
                    {
                        if (NexAdditionTex != null)
                        {
                            NexAdditionTex.text = string.Format("下一级 ： {0}", nextEnhance.point.ToString("f2"));
                        }
                    }

                    // Without an owned fighter, both enhance buttons are hidden and their costs
                    // are blanked, whatever the table holds.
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
                }
            }
        }
    }

    #endregion
}
