/*
 * Runs the plane-enhancement window for the current role's selected fighter. On enable it binds
 * each attribute entry to its list index and to UpdatePlaneInfo as a callback, then redraws the
 * name, the level, the enhance or break panel and the current and next attack limits from the
 * fighter and the hangar tables. A counter raised by AddMostCount is compared with the number of
 * attribute entries in CheckMostCount to show or hide the evolve button. That counter is reset
 * when the window closes or OnEvolveMax runs. OnEvolve spends the summed break cost from bag item
 * 100, tells every attribute entry to enhance, and redraws.
 */
using DG.Tweening;

using NL.U3D.UI.WindowFram;

using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DTPlaneEnhan : DeskTop
{

    [Header("强化装备窗口配置：")]
    public BUIRockText mUIPlaneName = null;
    public BUIRockText mUIPlaneRank = null;
    public List<UIPlaneAttribute> attributeList;

    public GameObject LockState = null;
    public GameObject EhanceState = null;
    public GameObject BreakState = null;

    public Text curLim = null;
    public Text nexLim = null;

    public Button evolve = null;
    public Text costEvolve = null;

    public Text gemL = null;
    public Text gemM = null;
    public Text gemR = null;

    public List<Sprite> planeIcon = null;

    public List<UIPlaneBt> planeBts;


    [Header("音效")]
    public ICSoundEFF Mod_SE_Normal = null;                        //正常点击，刷新，按钮
    public ICSoundEFF Mod_SE_Return = null;                        //返回按钮点击音效
    public ICSoundEFF Mod_SE_Change = null;                        //切换音效
    public ICSoundEFF Mod_SE_Enhance = null;

    /// <summary>
    /// Counts AddMostCount calls since the last ClearMostCount; the evolve button is shown only
    /// while this equals attributeList.Count.
    /// </summary>
    int mostCount = 0;

    private void Awake()
    {
        Load();
    }

    protected void OnEnable()
    {
        if (attributeList != null)
        {
            for (int i = 0; i < attributeList.Count; i++)
            {
                // Binding happens before the first UpdatePlaneInfo, so the UpdateData calls there
                // reach entries that already know their index and redraw callback.
                attributeList[i].SetAttribute(i, UpdatePlaneInfo);
            }
        }
        UpdatePlaneInfo();
        UpdataGem();
        ICMusicPlayer.PlayMainMenuMusic();
    }

    protected void OnDisable()
    {
    }

    void Start()
    {
    }

    void Load()
    {
    }


    void Read()
    {
    }

    public override void OpenWindow()
    {
        base.OpenWindow();
    }

    public override float CloseWindow()
    {
        // Resetting first means a reopened window starts counting from zero.
        ClearMostCount();
        return base.CloseWindow();
    }

    /// <summary>
    /// Fills buttons in the order the role's planes are enumerated, using plane key minus one as
    /// the planeIcon index (key 1 uses planeIcon[0]). If there are more planes than buttons it logs
    /// and returns before disabling any leftovers; otherwise every button past the last plane is
    /// disabled.
    /// </summary>
    void InitPlaneBts()
    {
        int index = 0;
        foreach (var _myF in BBase.MY.NowMyRole.Planes)
        {
            if (index < planeBts.Count)
            {
                planeBts[index].Init(_myF.Key, planeIcon[_myF.Key - 1], UpdatePlaneInfo);
            }
            else
            {
                Debug.LogError("当前角色所属飞机过多，UIPlaneBt不够使用");
                return;
            }
            index++;
        }

        for (int i = index; i < planeBts.Count; i++)
        {
            planeBts[i].Disable();
        }
    }

    void OnPlaneShowChanged(int _index, BUHero _hero)
    {
        // A null hero keeps the current fighter but still triggers a redraw.
        if (_hero != null)
        {
            BBase.MY.NowMyRole.NowFighter = _hero.Owner;
        }

        UpdatePlaneInfo();
    }

    void UpdatePlaneInfo()
    {
        //!<基本判定
        var _fighter = BBase.MY.NowMyRole.NowFighter;
        // With no selected fighter nothing is redrawn, so every widget keeps its previous text.
        if (_fighter == null)
        {
            return;
        }

        /** 名称 **/
        if (mUIPlaneName != null)
        {
            if (_fighter.PFighterInfo != null)
            {
                mUIPlaneName.Text = _fighter.PFighterInfo.name;
            }
            else
            {
                mUIPlaneName.Text = "???";
            }
        }

        /** 等级 **/
        if (mUIPlaneRank != null)
        {
            if (_fighter.PFighterInfo != null)
            {
                mUIPlaneRank.Text = _fighter.GetPlaneLevel().ToString();
            }
            else
            {
                mUIPlaneRank.Text = "???";
            }
        }


        foreach (var item in attributeList)
        {
            item.UpdateData();
        }

        // The enhance and break panels are mutually exclusive, both driven by IsBreak.
        if (EhanceState != null)
        {
            EhanceState.SetActive(!_fighter.IsBreak());
        }
        if (BreakState != null)
        {
            BreakState.SetActive(_fighter.IsBreak());
        }

        if (_fighter.IsBreak())
        {
            {
                // The evolve cost is the item-1 count summed over the ';'-separated spend strings
                // of the ATT, HP and CRT infos; for example 3 + 2 + 5 shows "10". OnEvolve parses
                // this text back.
                BDItemGroup group1 = BDItemGroup.CreateFromStr(_fighter.ATTInfo.spend, ';');
                BDItemGroup group2 = BDItemGroup.CreateFromStr(_fighter.HPInfo.spend, ';');
                BDItemGroup group3 = BDItemGroup.CreateFromStr(_fighter.CRTInfo.spend, ';');
                int cost = group1.GetItemCount(1);
                cost += group2.GetItemCount(1);
                cost += group3.GetItemCount(1);
                costEvolve.text = cost.ToString();
            }
        }
        if (curLim != null)
        {
            curLim.text = _fighter.ATTInfo.max.ToString();
        }

        // Scans the hangar ATTEnhance entries from the fighter's current ATT level upward and
        // shows the first max larger than the current max. For example, current max 200 and
        // entries 200, 200, 300 show 300; the return skips the fallback below, which repeats the
        // current max when nothing larger exists.
        for (int i = _fighter.ATTInfo.level; i < BBase.HANGAR.mPlanes[_fighter.PlaneID].ATTEnhance.Count; i++)
        {
            if (_fighter.ATTInfo.max < BBase.HANGAR.mPlanes[_fighter.PlaneID].ATTEnhance[i].max)
            {
                if (nexLim != null)
                {
                    nexLim.text = BBase.HANGAR.mPlanes[_fighter.PlaneID].ATTEnhance[i].max.ToString();
                }
                return;
            }
        }
        if (nexLim != null)
        {
            nexLim.text = _fighter.ATTInfo.max.ToString();
        }
    }

    void UpdataGem()
    {
    }


    /// <summary>
    /// 清除提升次数计数
    /// </summary>
    void ClearMostCount()
    {
        mostCount = 0;
    }


    public void PlayEnhanceSF()
    {
        if (Mod_SE_Normal != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Normal);
        }

        if (Mod_SE_Enhance != null)
        {
            // The enhance sound is started 0.4 seconds late through PlayDelayed on what PlaySound
            // returns, so it follows the click sound.
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Enhance).PlayDelayed(0.4f);
        }
    }



    public void PlaySelectSF()
    {
        if (Mod_SE_Change != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Change);
        }
    }



    public void AddMostCount()
    {
        mostCount++;
        // The counter is not clamped; going past the entry count only logs.
        if (mostCount > attributeList.Count)
        {
            Debug.Log("?????");
        }
    }

    public void CheckMostCount()
    {
        if (mostCount == attributeList.Count)
        {
            // Visibility is checked before toggling, so SetActive is called only when the state
            // changes.
            if (!evolve.gameObject.activeInHierarchy)
            {
                evolve.gameObject.SetActive(true);
            }
        }
        else
        {
            if (evolve.gameObject.activeInHierarchy)
            {
                evolve.gameObject.SetActive(false);
            }
        }
    }


    public void OnEvolve()
    {
        if (Mod_SE_Normal != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Normal);
        }

        // Returns after the click sound when bag item 100 holds less than the cost shown in
        // costEvolve.
        if (BBase.MY.GetItemCount(100) < int.Parse(costEvolve.text))
        {
            return;
        }

        // The bag is not saved here; OpenDTPlaneList saves when leaving.
        BBase.MY.MyBag[100].Count -= int.Parse(costEvolve.text);

        foreach (var item in attributeList)
        {
            item.OnEnhance();
        }
        UpdatePlaneInfo();
        UpdataGem();

        if (Mod_SE_Enhance != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Enhance).PlayDelayed(0.4f);
        }

    }

    /// <summary>
    /// Redraws and resets the counter, so the evolve button is hidden at the next CheckMostCount
    /// unless the count is rebuilt.
    /// </summary>
    public void OnEvolveMax()
    {
        UpdatePlaneInfo();
        ClearMostCount();
    }

    public void OpenDTPlaneList()
    {
        if (Mod_SE_Return != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Return);
        }
        // Selection highlights are cleared only on buttons active in the hierarchy.
        foreach (var item in planeBts)
        {
            if (item.gameObject.activeInHierarchy && item.selectedEffect != null)
            {
                item.selectedEffect.SetActive(false);
            }
        }
        BBase.MY.Save();
        PlayCloseAnimation();
        // Despite the method name, this opens the EDT_MS_Main window after saving and starting the
        // close animation.
        DTRoot.OPEN(EDTWindowType.EDT_MS_Main);
    }

}
