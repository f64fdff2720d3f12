/*
 * Fills three attribute bars (attack, defense and the one held in ImgTrudgePercentageFill) for a
 * fighter, each as the player's current point divided by the last point of the matching enhance
 * table. An _HParam of 1 is the plain display sent by BUIHangarPlaneInfoMod with a two-element
 * payload [BHFighter, BMyFighter]. The change, upgrade and enhance message types expect a
 * four-element payload with the BHFighter at index 2 and the BMyFighter at index 3. Display sets
 * values with no effect, while those messages pass true so each BUIHangarPlaneAttributeFillImage
 * may play its growth effect.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class BUIHangarPlaneAttributeCom : BUIBaseComponent
{
    /// <summary>
    /// Bar for attack points over ATTEnhance; each of the three bars is optional and is skipped
    /// when unassigned.
    /// </summary>
    public BUIHangarPlaneAttributeFillImage ImgAttackPercentageFill = null;
    public BUIHangarPlaneAttributeFillImage ImgDefensePercentageFill = null;
    public BUIHangarPlaneAttributeFillImage ImgTrudgePercentageFill = null;

    /// <summary>
    /// Dispatches on _HParam alone; _Msg and _LParam are only forwarded to the base. A payload of
    /// the wrong length changes nothing.
    /// </summary>
    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);

        int tmpOP = _HParam;

        //显示
        if (tmpOP == 1)
        {
            if (_Data != null)
            {
                if (_Data.Length == 2)
                {
                    var tmpHFighter = _Data[0] as BHFighter;
                    var tmpMyFighter = _Data[1] as BMyFighter;
                    // The last value each table enumerates is used as the bar's full length, so a
                    // fighter whose point equals it shows a full bar.
                    System.Collections.Generic.Dictionary<int, BHFighterEnhance> _ATEhn = tmpHFighter.ATTEnhance;
                    System.Collections.Generic.Dictionary<int, BHFighterEnhance> _HPEhn = tmpHFighter.HPEnhance;
                    System.Collections.Generic.Dictionary<int, BHFighterEnhance> _CRTEhn = tmpHFighter.CRTEnhance;
                    // With player data the bars show its current points, e.g. ATTInfo.point 30
                    // against a last entry of 120 gives a fill of 0.25.
                    if (tmpMyFighter != null)
                    {
                        if(ImgAttackPercentageFill != null && _ATEhn != null)
                            ImgAttackPercentageFill.SetFillAmount(1f * tmpMyFighter.ATTInfo.point / _ATEhn.Values.Last().point);

                        if (ImgDefensePercentageFill != null && _HPEhn != null)
                            ImgDefensePercentageFill.SetFillAmount(1f * tmpMyFighter.HPInfo.point / _HPEhn.Values.Last().point);

                        if (ImgTrudgePercentageFill != null && _CRTEhn != null)
                            ImgTrudgePercentageFill.SetFillAmount(1f * tmpMyFighter.CRTInfo.point / _CRTEhn.Values.Last().point);
                    }
                    else
                    {
                        // When no BMyFighter is given, each bar shows the first table entry over
                        // the last, e.g. 10 / 50 = 0.2.
                        if(ImgAttackPercentageFill != null && _ATEhn != null)
                            ImgAttackPercentageFill.SetFillAmount(1f * _ATEhn.Values.First().point / _ATEhn.Values.Last().point);

                        if (ImgDefensePercentageFill != null && _HPEhn != null)
                            ImgDefensePercentageFill.SetFillAmount(1f * _HPEhn.Values.First().point / _HPEhn.Values.Last().point);
                        if (ImgTrudgePercentageFill != null && _CRTEhn != null)
                            ImgTrudgePercentageFill.SetFillAmount(1f * _CRTEhn.Values.First().point / _CRTEhn.Values.Last().point);
                    }
                }
            }
        }
        //执行攻击增减幅
        else if (tmpOP == (int)UIHangarData.HangarMsgType.hmtAttributeChangeAtt)
        {
            if (_Data != null)
            {
                if (_Data.Length == 4)
                {
                    // Only the attack bar is refreshed, with the effect flag set; indexes 0 and 1
                    // of the four-element payload are not read here.
                    var tmpMyFighter = _Data[3] as BMyFighter;
                    var tmpHFighter = _Data[2] as BHFighter;
                    System.Collections.Generic.Dictionary<int, BHFighterEnhance> _ATEhn = tmpHFighter.ATTEnhance;
                    if (tmpMyFighter != null && ImgAttackPercentageFill != null && _ATEhn != null)
                        ImgAttackPercentageFill.SetFillAmount(1f * tmpMyFighter.ATTInfo.point / _ATEhn.Values.Last().point, true);
                }
            }
        }
        //执行防守增减幅
        else if (tmpOP == (int)UIHangarData.HangarMsgType.hmtAttributeChangeHP)
        {
            if (_Data != null)
            {
                if (_Data.Length == 4)
                {
                    // Same layout as the attack change, but only the defense bar is refreshed,
                    // from HPInfo over HPEnhance.
                    var tmpMyFighter = _Data[3] as BMyFighter;
                    var tmpHFighter = _Data[2] as BHFighter;
                    System.Collections.Generic.Dictionary<int, BHFighterEnhance> _HPEhn = tmpHFighter.HPEnhance;
                    if (tmpMyFighter != null && ImgDefensePercentageFill != null && _HPEhn != null)
                        ImgDefensePercentageFill.SetFillAmount(1f * tmpMyFighter.HPInfo.point / _HPEhn.Values.Last().point, true);
                }
            }
        }
        //执行突击增减幅
        else if (tmpOP == (int)UIHangarData.HangarMsgType.hmtAttributeChangeCrt)
        {
            if (_Data != null)
            {
                if (_Data.Length == 4)
                {
                    // Same layout again, refreshing only the third bar from CRTInfo over
                    // CRTEnhance.
                    var tmpHFighter = _Data[2] as BHFighter;
                    var tmpMyFighter = _Data[3] as BMyFighter;
                    System.Collections.Generic.Dictionary<int, BHFighterEnhance> _CRTEhn = tmpHFighter.CRTEnhance;
                    if (tmpMyFighter != null && ImgTrudgePercentageFill != null && _CRTEhn != null)
                        ImgTrudgePercentageFill.SetFillAmount(1f * tmpMyFighter.CRTInfo.point / _CRTEhn.Values.Last().point, true);
                }
            }
        }
        else if (tmpOP == (int)UIHangarData.HangarMsgType.hmtMyPlaneAfterUpgrade || tmpOP == (int)UIHangarData.HangarMsgType.hmtEnhanceAttribute)
        {
            // After an upgrade or an enhance, all three bars are refreshed with the effect flag,
            // using the same four-element layout as the single-attribute changes.
            if (_Data != null)
            {
                if (_Data.Length == 4)
                {
                    var tmpHFighter = _Data[2] as BHFighter;
                    var tmpMyFighter = _Data[3] as BMyFighter;
                    System.Collections.Generic.Dictionary<int, BHFighterEnhance> _ATEhn = tmpHFighter.ATTEnhance;
                    System.Collections.Generic.Dictionary<int, BHFighterEnhance> _HPEhn = tmpHFighter.HPEnhance;
                    System.Collections.Generic.Dictionary<int, BHFighterEnhance> _CRTEhn = tmpHFighter.CRTEnhance;
                    // With no BMyFighter nothing changes here, unlike the display case, which
                    // falls back to first over last.
                    if (tmpMyFighter != null)
                    {
                        if (ImgAttackPercentageFill != null && _ATEhn != null)
                            ImgAttackPercentageFill.SetFillAmount(1f * tmpMyFighter.ATTInfo.point / _ATEhn.Values.Last().point, true);

                        if (ImgDefensePercentageFill != null && _HPEhn != null)
                            ImgDefensePercentageFill.SetFillAmount(1f * tmpMyFighter.HPInfo.point / _HPEhn.Values.Last().point, true);

                        if (ImgTrudgePercentageFill != null && _CRTEhn != null)
                            ImgTrudgePercentageFill.SetFillAmount(1f * tmpMyFighter.CRTInfo.point / _CRTEhn.Values.Last().point, true);
                    }
                }
            }
        }
    }
}
