/*
 * Module that shows a plane's current and next level cap, three have/need counters and a cost when
 * it receives hmtUpPlaneShow. The message array supplies the catalogue fighter at index 2 and the
 * owned fighter at index 3. BBase.HANGAR supplies the enhance and cost tables, and BBase.MY.MyBag
 * supplies the held counts. Requests travel upward: the break button and any child sending
 * hmtBreakThrough reach the parent window through OnUIModuleCall. Closing hands
 * BUIHangarWindow.OnPlaneBreakModClose to CloseMod.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIHangarUpPlaneBreakMod : BUIHangarBaseUPMod
{
    //参数
    // BASE
    public Button CloseBtn;

    // BK LEVEL
    public Text CurMaxLevelTex;
    /// <summary>
    /// Shows the cap of the enhance entry after the current cap, or the label with an empty value
    /// when no such entry exists.
    /// </summary>
    public Text NexMaxLevelTex;

    // GEN INFO
    public Text LowGemInfoTex;
    public Button LowGemPlusBtn;
    public Text IntermediateGemInfoTex;
    public Button IntermediateGemPlusBtn;
    public Text SeniorGemInfoTex;
    public Button SeniorGemPlusBtn;

    // BREAK
    public Button BreakBtn;
    /// <summary>
    /// Shows the count for key 100 of the relevant break cost as a bare number, without a label.
    /// </summary>
    public Text BreakCostTex;

    // COLOR
    public Color LackClr;
    /// <summary>
    /// LackClr marks a counter whose bag count is below the cost. EnoughClr is used otherwise, so
    /// an exact match counts as enough.
    /// </summary>
    public Color EnoughClr;

    //声音&动效
    public ICSoundEFF Mod_SE_NormalBt;
    /// <summary>
    /// OnClickClose plays the return sound and every other click handler here plays the normal
    /// sound. Either may be left null to stay silent.
    /// </summary>
    public ICSoundEFF Mod_SE_ReturnBt;

    #region MonoBehaviour functions

    protected override void Awake()
    {
        base.Awake();
    }

    #endregion

    #region Event Handler

    /// <summary>
    /// After the base handling, only hmtBreakThrough is forwarded to the parent window, with its
    /// arguments unchanged. Any other type from a child stops here.
    /// </summary>
    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);

        if (_HParam == (int)UIHangarData.HangarMsgType.hmtBreakThrough)
        {
            if (m_ParentWindow != null)
            {
                m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
            }
        }
    }

    /// <summary>
    /// The refresh for hmtUpPlaneShow runs before the base call, so the texts are already filled
    /// when the base handling runs. Every other type reaches only the base.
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
            CloseMod((m_ParentWindow as BUIHangarWindow).OnPlaneBreakModClose);
        }
    }

    // BREAK BTN
    public void OnClickBreak()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }

        if (m_ParentWindow != null)
        {
            // This sends the same message type a child break button sends, but straight to the
            // window, because the module itself is the sender here.
            m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)UIHangarData.HangarMsgType.hmtBreakThrough, 0, null);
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

    #endregion

    #endregion

    #region Data Refresh
    /// <summary>
    /// When _Data is non-null it needs at least four entries. A null array, or anything other than
    /// a BHFighter at index 2, leaves every text unchanged. With an owned fighter at index 3 the
    /// caps and costs come from that fighter; without one they come from the level-1 table rows for
    /// the catalogue plane.
    /// </summary>
    private void UpPlaneShowMsg(object[] _Data)
    {
        if (_Data != null)
        {
            BHFighter plane = _Data[2] as BHFighter;
            BMyFighter curMyFighter = _Data[3] as BMyFighter;
            if (plane != null)
            {
                // Owned-fighter branch: the cap is ATTInfo.max and the counters use
                // FighterBreakCost.
                if (curMyFighter != null)
                {
                    if (CurMaxLevelTex != null)
                    {
                        CurMaxLevelTex.text = string.Format("当前等级上限 ： {0}", curMyFighter.ATTInfo.max);
                    }
                    // This looks up the entry one past the current cap. With ATTInfo.max 20 it
                    // asks for entry 21 and shows that entry's max as the next cap.
                    BHFighterEnhance nextMostEnhance = BBase.HANGAR.GetPlaneATTEnhance(curMyFighter.PlaneID, curMyFighter.ATTInfo.max + 1);
                    if (nextMostEnhance != null)
                    {
                        if (NexMaxLevelTex != null)
                        {
                            NexMaxLevelTex.text = string.Format("下一等级上限 ： {0}", nextMostEnhance.max);
                        }
                    }
                    else
                    {
                        // With no further entry, the label is written with an empty value, which
                        // overwrites a cap left from an earlier fighter.
                        if (NexMaxLevelTex != null)
                        {
                            NexMaxLevelTex.text = string.Format("下一等级上限 ： {0}", string.Empty);
                        }
                    }

                    if (LowGemInfoTex != null)
                    {
                        // Bag count is compared with the cost for key 103. A bag of 3 against a
                        // cost of 5 shows "3 / 5" in LackClr; a bag of 5 against a cost of 5 uses
                        // EnoughClr.
                        if (BBase.MY.MyBag.GetItemCount(103) < curMyFighter.FighterBreakCost.GetItemCount(103))
                        {
                            LowGemInfoTex.color = LackClr;
                        }
                        else
                        {
                            LowGemInfoTex.color = EnoughClr;
                        }
                        LowGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount(103), curMyFighter.FighterBreakCost.GetItemCount(103));
                    }

                    if (IntermediateGemInfoTex != null)
                    {
                        // Same comparison and "have / need" text for key 104.
                        if (BBase.MY.MyBag.GetItemCount(104) < curMyFighter.FighterBreakCost.GetItemCount(104))
                        {
                            IntermediateGemInfoTex.color = LackClr;
                        }
                        else
                        {
                            IntermediateGemInfoTex.color = EnoughClr;
                        }
                        IntermediateGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount(104), curMyFighter.FighterBreakCost.GetItemCount(104));
                    }

                    if (SeniorGemInfoTex != null)
                    {
                        // Same comparison and "have / need" text for key 105.
                        if (BBase.MY.MyBag.GetItemCount(105) < curMyFighter.FighterBreakCost.GetItemCount(105))
                        {
                            SeniorGemInfoTex.color = LackClr;
                        }
                        else
                        {
                            SeniorGemInfoTex.color = EnoughClr;
                        }
                        SeniorGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount(105), curMyFighter.FighterBreakCost.GetItemCount(105));
                    }

                    if (BreakCostTex != null)
                    {
                        // The cost text reads key 100 from the same FighterBreakCost group that
                        // the three counters use.
                        BreakCostTex.text = string.Format("{0}", curMyFighter.FighterBreakCost.GetItemCount(100));
                    }
                }
                else
                {
                    // Branch with no owned fighter: plane.id must parse as an int, and the level-1
                    // enhance entry supplies the current cap.
                    BHFighterEnhance firstLevelEnhance = BBase.HANGAR.GetPlaneATTEnhance(int.Parse(plane.id), 1);
                    if (firstLevelEnhance != null)
                    {
                        if (CurMaxLevelTex != null)
                        {
                            CurMaxLevelTex.text = string.Format("当前等级上限 ： {0}", firstLevelEnhance.max);
                        }
                        // The next cap uses the same max + 1 rule as the owned branch, applied to
                        // the level-1 cap.
                        BHFighterEnhance nextMostEnhance = BBase.HANGAR.GetPlaneATTEnhance(int.Parse(plane.id), firstLevelEnhance.max + 1);
                        if (nextMostEnhance != null)
                        {
                            if (NexMaxLevelTex != null)
                            {
                                NexMaxLevelTex.text = string.Format("下一等级上限 ： {0}", nextMostEnhance.max);
                            }
                        }
                        else
                        {
                            if (NexMaxLevelTex != null)
                            {
                                NexMaxLevelTex.text = string.Format("下一等级上限 ： {0}", string.Empty);
                            }
                        }
                    }
                    else
                    {
                        // Without a level-1 entry, both cap labels are written with empty values.
                        if (CurMaxLevelTex != null)
                        {
                            CurMaxLevelTex.text = string.Format("当前等级上限 ： {0}", string.Empty);
                        }
                        if (NexMaxLevelTex != null)
                        {
                            NexMaxLevelTex.text = string.Format("下一等级上限 ： {0}", string.Empty);
                        }
                    }


                    // The counters in this branch use the level-1 break cost from the table.
                    // GetPlaneBreakCost must return a group here, because its counts are read
                    // directly below.
                    BDItemGroup breakCost = BBase.HANGAR.GetPlaneBreakCost(int.Parse(plane.id), 1);

                    if (LowGemInfoTex != null)
                    {
                        // Same key-103 rule as above, measured against the table cost.
                        if (BBase.MY.MyBag.GetItemCount(103) < breakCost.GetItemCount(103))
                        {
                            LowGemInfoTex.color = LackClr;
                        }
                        else
                        {
                            LowGemInfoTex.color = EnoughClr;
                        }
                        LowGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount(103), breakCost.GetItemCount(103));
                    }

                    if (IntermediateGemInfoTex != null)
                    {
                        // Same key-104 rule, measured against the table cost.
                        if (BBase.MY.MyBag.GetItemCount(104) < breakCost.GetItemCount(104))
                        {
                            IntermediateGemInfoTex.color = LackClr;
                        }
                        else
                        {
                            IntermediateGemInfoTex.color = EnoughClr;
                        }
                        IntermediateGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount(104), breakCost.GetItemCount(104));
                    }

                    if (SeniorGemInfoTex != null)
                    {
                        // Same key-105 rule, measured against the table cost.
                        if (BBase.MY.MyBag.GetItemCount(105) < breakCost.GetItemCount(105))
                        {
                            SeniorGemInfoTex.color = LackClr;
                        }
                        else
                        {
                            SeniorGemInfoTex.color = EnoughClr;
                        }
                        SeniorGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount(105), breakCost.GetItemCount(105));
                    }

                    if (BreakCostTex != null)
                    {
                        // Key 100 of the level-1 table cost, shown as a bare number.
                        BreakCostTex.text = string.Format("{0}", breakCost.GetItemCount(100));
                    }
                }
            }
        }
    }

    #endregion
}
