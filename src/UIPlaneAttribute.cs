/*
 * Drives one attribute row of the current fighter's enhancement screen; attrId 0, 1 or 2 selects
 * ATTInfo, HPInfo or CRTInfo. UpdateData shows the level, value and next-level cost, sums the cost
 * to reach max, and switches between the normal and maxed display objects. OnEnhance and
 * OnEnhanceMax charge item 100 the amounts UpdateData wrote into costEnhance and costEnhanceMost,
 * raise the level, save, run the action from SetAttribute and play effects. UpdateData must have
 * filled those texts before either button is used.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// 机体属性管理
/// </summary>
public class UIPlaneAttribute : MonoBehaviour
{
    //属性升级前对应的显示对象
    public GameObject norObject;
    //属性升级后对应的显示对象
    public GameObject advObject;
    //父类
    public DTPlaneEnhan parent;
    //强化（升级）特效
    public ParticleSystem partLevelUpTip;
    //攻防血的分类
    public int attrId;
    public Text level;//等级
    public Text curValue;//当前属性值
    public Text enhancedValue;//增加后的属性值
    public Text costEnhance;//强化消耗
    public Text costEnhanceMost;//强化至满级的消耗
    /// <summary>
    /// Action stored by SetAttribute and invoked after each save in the enhance handlers. It has to
    /// be set before either button is pressed.
    /// </summary>
    private Action updateInfo;

    private void OnEnable()
    {
    }

    private void Update()
    {
    }

    public void UpdateData()
    {
        BMyFighter _fighter = BBase.MY.NowMyRole.NowFighter;
        if (_fighter == null) return;

        BHFighterEnhance enhancePt;//当前的属性
        // Any attrId other than 0–2 logs an error and leaves every text unchanged.
        if (attrId == 0)
            enhancePt = _fighter.ATTInfo;
        else if (attrId == 1)
            enhancePt = _fighter.HPInfo;
        else if (attrId == 2)
            enhancePt = _fighter.CRTInfo;
        else
        {
            Debug.LogError("未识别的属性分类");
            return;
        }
        if (enhancePt == null)
        {
            Debug.Log("enhancePt == null");
            return;
        }
        if (level != null)
            level.text = enhancePt.level.ToString();
        if (curValue != null)
            curValue.text = enhancePt.point.ToString();

        //当前属性强化至下一强化级别的花费
        if (costEnhance != null)
        {
            // Costs are stored as strings and parsed into an item group; only the count of item 1
            // is shown.
            costEnhance.text = BDItemGroup.CreateFromStr(enhancePt.spend).GetItemCount(1).ToString();
        }
        //属性强化至满级的花费
        BHFighterEnhance enhancedPt1;
        int spend = 0;
        // Adds the spend of each table record from the current level up to max - 1. At level 3 of
        // max 5, records 3 and 4 are added. At max the loop does not run and 0 is shown.
        for (int i = enhancePt.level; i < enhancePt.max; i++)
        {
            if (attrId == 0)
                enhancedPt1 = BBase.HANGAR.GetPlaneATTEnhance(_fighter.PlaneID, i);
            else if (attrId == 1)
                enhancedPt1 = BBase.HANGAR.GetPlaneHPEnhance(_fighter.PlaneID, i);
            else if (attrId == 2)
                enhancedPt1 = BBase.HANGAR.GetPlaneCRTEnhance(_fighter.PlaneID, i);
            else
            {
                Debug.LogError("未识别的属性分类");
                return;
            }
            spend += BDItemGroup.CreateFromStr(enhancedPt1.spend).GetItemCount(1);
        }
        if (costEnhanceMost != null)
        {
            costEnhanceMost.text = spend.ToString();
        }
        //显示对象调整
        if (enhancePt.level == enhancePt.max)
        {
            //显示金币升级后的属性显示
            if (norObject != null)
            {
                // At max level the advanced object replaces the normal one, and no next-level
                // record is looked up.
                norObject.SetActive(false);
            }
            if (advObject != null)
            {
                advObject.SetActive(true);
            }
        }
        else
        {
            //显示金币升级后的属性显示
            if (norObject != null)
            {
                norObject.SetActive(true);
            }
            if (advObject != null)
            {
                advObject.SetActive(false);
            }
            BHFighterEnhance enhancedPt;
            // The preview value is the point of the table record for level + 1.
            if (attrId == 0)
                enhancedPt = BBase.HANGAR.GetPlaneATTEnhance(_fighter.PlaneID, enhancePt.level + 1);
            else if (attrId == 1)
                enhancedPt = BBase.HANGAR.GetPlaneHPEnhance(_fighter.PlaneID, enhancePt.level + 1);
            else if (attrId == 2)
                enhancedPt = BBase.HANGAR.GetPlaneCRTEnhance(_fighter.PlaneID, enhancePt.level + 1);
            else
            {
                Debug.LogError("未识别的属性分类");
                return;
            }
            if (enhancedPt == null)
            {
                Debug.Log("enhancedPt == null");
                return;
            }
            if (enhancedValue != null)
            {
                enhancedValue.text = enhancedPt.point.ToString();
            }
        }
    }

    public void SetAttribute(int _attrId, Action _checkEvolve)
    {
        // A null action keeps the previously stored one, so only the attribute ID changes.
        attrId = _attrId;
        if (_checkEvolve != null)
            updateInfo = _checkEvolve;
    }
    /// <summary>
    /// 金币强化
    /// </summary>
    public void OnEnhance()
    {
        //计算强化的花费
        if (BBase.MY.GetItemCount(100) < int.Parse(costEnhance.text))
            return;
        //金币一次性减去强化的花费
        BBase.MY.MyBag[100].Count -= int.Parse(costEnhance.text);
        //增加属性等级
        BMyFighter _fighter = BBase.MY.NowMyRole.NowFighter;
        // The price is the text UpdateData wrote, parsed again at each use. The refund paths below
        // parse the same text, so they return exactly the amount taken.
        if (_fighter != null)
        {
            if (attrId == 0)
            {
                BHFighterEnhance enhancedPt = BBase.HANGAR.GetPlaneATTEnhance(_fighter.PlaneID, _fighter.LV_ATT + 1);
                // Returns before Save and the refresh, giving back the deducted gold.
                if (enhancedPt == null)
                {
                    BBase.MY.MyBag[100].Count += int.Parse(costEnhance.text);
                    return;
                }
                _fighter.LV_ATT++; ;
            }
            else if (attrId == 1)
            {
                BHFighterEnhance enhancedPt = BBase.HANGAR.GetPlaneHPEnhance(_fighter.PlaneID, _fighter.LV_HP + 1);
                if (enhancedPt == null)
                {
                    BBase.MY.MyBag[100].Count += int.Parse(costEnhance.text);
                    return;
                }
                _fighter.LV_HP++;
            }
            else if (attrId == 2)
            {
                BHFighterEnhance enhancedPt = BBase.HANGAR.GetPlaneCRTEnhance(_fighter.PlaneID, _fighter.LV_CRT + 1);
                if (enhancedPt == null)
                {
                    BBase.MY.MyBag[100].Count += int.Parse(costEnhance.text);
                    return;
                }
                _fighter.LV_CRT++;
            }
            else
                Debug.Log("attr类别错误");
        }

        //模块数据更新
        BBase.MY.Save();
        // Called after the new level is saved, so the callback sees the raised level. The sound
        // and particle effect play last.
        updateInfo();
        //比较重要的数据使用立即保存

        //特效播放
        if (parent != null && parent.Mod_SE_Enhance != null)
        {
            ICSoundPlayer.Instance.PlaySound(parent.Mod_SE_Enhance);
        }
        if (partLevelUpTip != null)
        {
            partLevelUpTip.Play();
        }
    }

    public void OnEnhanceMax()
    {
        //所需要用到的强化花费
        if (BBase.MY.GetItemCount(100) < int.Parse(costEnhanceMost.text))
            return;
        //计算一次性强化至满级的花费
        BBase.MY.MyBag[100].Count -= int.Parse(costEnhanceMost.text);
        //属性强化至满级
        BMyFighter _fighter = BBase.MY.NowMyRole.NowFighter;
        if (_fighter != null)
        {
            if (attrId == 0)
            {
                // Sets the level straight to the max in the fighter's current info record without
                // per-level table lookups, after charging the summed cost from costEnhanceMost. If
                // the level is already at max, that sum is 0.
                _fighter.LV_ATT = _fighter.ATTInfo.max;
            }
            else if (attrId == 1)
            {
                _fighter.LV_HP = _fighter.HPInfo.max;
            }
            else if (attrId == 2)
            {
                _fighter.LV_CRT = _fighter.CRTInfo.max;
            }
            else
                Debug.Log("attr类别错误");
        }

        //模块数据更新
        BBase.MY.Save();
        updateInfo();

        //特效播放
        if (parent != null && parent.Mod_SE_Enhance != null)
        {
            ICSoundPlayer.Instance.PlaySound(parent.Mod_SE_Enhance);
        }
        if (partLevelUpTip != null)
        {
            partLevelUpTip.Play();
        }
    }
}
