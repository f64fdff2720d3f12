/*
 * Builds the chapter map from its child components and tracks which chapter page and which level
 * button are selected. At init, child chapter pages are numbered in order, normal and star level
 * buttons are bound to level data in order and filed into their chapter's MapLevelBtnDic, and
 * every page is hidden. DealWithMsg decodes messages from the parent window or from child
 * components. It changes the selection through the CurChapterPageCom and CurLevelBtn setters and
 * reports chapter changes up to the window. DoMove reads the player's MoverLevel and HighestLevel
 * to place the mover marker over the current page and tween it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using NL;
using NL.U3D.UI;
using NL.U3D.UI.WindowFram;
using NL.Debugger;

public class BUIMapChapterPageMod : BUIBaseModule
{
    #region 定义变量

    private BUIMapChapterPageCom mCurChapterPageCom;
    public BUIMapChapterPageCom CurChapterPageCom
    {
        get
        {
            return mCurChapterPageCom;
        }
        // Deselects the old page before selecting the new one. Assigning the page already held
        // does nothing, so SelectChapterPage is not called twice for the same page.
        set
        {
            if (mCurChapterPageCom != null)
            {
                if (mCurChapterPageCom != value)
                {
                    mCurChapterPageCom.DeselectChapterPage();

                    mCurChapterPageCom = value;

                    mCurChapterPageCom.SelectChapterPage();
                }
            }
            else
            {
                mCurChapterPageCom = value;
                mCurChapterPageCom.SelectChapterPage();
            }
        }
    }
    private BUIMapBaseLevelBtn mCurLevelBtn;
    public BUIMapBaseLevelBtn CurLevelBtn
    {
        get
        {
            return mCurLevelBtn;
        }
        // Swaps the selection the same way as the page setter, but null is allowed here: it
        // deselects the old button and leaves no button selected.
        set
        {
            if (mCurLevelBtn != null)
            {
                if (mCurLevelBtn != value)
                {
                    mCurLevelBtn.DeselectedLevelBtn();

                    mCurLevelBtn = value;
                    if (mCurLevelBtn != null)
                    {
                        mCurLevelBtn.SelectedLevelBtn();
                    }
                }
            }
            else
            {
                mCurLevelBtn = value;
                if (mCurLevelBtn != null)
                {
                    mCurLevelBtn.SelectedLevelBtn();
                }
            }
        }
    }
    /// <summary>
    /// Level id of the selected button, or -1 when no button is selected.
    /// </summary>
    public int CurLevelId
    {
        get
        {
            int LevelId = -1;
            if (CurLevelBtn != null)
            {
                LevelId = CurLevelBtn.LevelId;
            }
            return LevelId;

        }
    }
    public Transform UIMapTransform;

    /// <summary>
    /// Chapter pages keyed by ChapterId and rebuilt on each InitBaseMoudle call. Each page's
    /// MapLevelBtnDic maps a level id to its button.
    /// </summary>
    Dictionary<int, BUIMapChapterPageCom> mChapterPageComDic;
    #endregion

    #region 脚本工具生成的代码
    protected override void Awake()
    {
        base.Awake();

    }

    void OnEnable()
    {

    }

    #endregion
    public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);

        // Pages are numbered by their order in the hierarchy: the first one found gets ChapterId
        // 1, the second gets 2, and so on.
        var temChapterPageComs = this.GetComponentsInChildren<BUIMapChapterPageCom>();

        // The dictionary is created once and cleared on later calls, so a repeated init starts
        // from an empty map.
        if (mChapterPageComDic == null)
        {
            mChapterPageComDic = new Dictionary<int, BUIMapChapterPageCom>();
        }
        mChapterPageComDic.Clear();

        if (temChapterPageComs != null)
        {
            for (int i = 0; i < temChapterPageComs.Length; i++)
            {
                if (temChapterPageComs[i] != null)
                {
                    temChapterPageComs[i].ChapterId = i + 1;
                    mChapterPageComDic.Add(temChapterPageComs[i].ChapterId, temChapterPageComs[i]);
                }
            }
        }

        // Normal buttons are matched to level data by order alone: the button at index i is bound
        // to level id i + 1, so index 0 gets level 1. A button whose level has no data is neither
        // initialized nor registered.
        var temNorLevelBtns = GetComponentsInChildren<BUIMapNorLevelBtn>();

        if (temNorLevelBtns != null)
        {
            for (int i = 0; i < temNorLevelBtns.Length; i++)
            {
                if (temNorLevelBtns[i] == null)
                {
                    continue;
                }
                var tmpLevelInfo = BBase.MAP.GetLevelInfoById(i + 1);
                if (tmpLevelInfo != null)
                {
                    temNorLevelBtns[i].OnInitLevelBtn(tmpLevelInfo);

                    // The button is filed under the chapter named in its level data, not by where
                    // it sits in the hierarchy. If no page matches that chapter, the button is
                    // initialized but not registered.
                    if (mChapterPageComDic != null && mChapterPageComDic.ContainsKey(tmpLevelInfo.chapter))
                    {
                        if (mChapterPageComDic[tmpLevelInfo.chapter].MapLevelBtnDic == null)
                        {
                            mChapterPageComDic[tmpLevelInfo.chapter].MapLevelBtnDic = new Dictionary<int, BUIMapBaseLevelBtn>();
                        }
                        // Add throws if two buttons resolve to the same level id within one
                        // chapter.
                        mChapterPageComDic[tmpLevelInfo.chapter].MapLevelBtnDic.Add(tmpLevelInfo.id, temNorLevelBtns[i]);
                    }
                }
            }
        }
        // Star buttons follow the same order rule with ids offset by 20000: index 0 is looked up
        // as level 20001, index 1 as 20002.
        var temStarLevelBtns = GetComponentsInChildren<BUIMapStarLevelBtn>();

        if (temStarLevelBtns != null)
        {
            for (int i = 0; i < temStarLevelBtns.Length; i++)
            {
                if (temStarLevelBtns[i] == null)
                {
                    continue;
                }
                var tmpLevelInfo = BBase.MAP.GetLevelInfoById(20000 + i + 1);
                if (tmpLevelInfo != null)
                {
                    temStarLevelBtns[i].OnInitLevelBtn(tmpLevelInfo);
                    if (mChapterPageComDic != null && mChapterPageComDic.ContainsKey(tmpLevelInfo.chapter))
                    {
                        // A chapter with only star levels has no dictionary yet, so one is
                        // created here.
                        if (mChapterPageComDic[tmpLevelInfo.chapter].MapLevelBtnDic == null)
                        {
                            mChapterPageComDic[tmpLevelInfo.chapter].MapLevelBtnDic = new Dictionary<int, BUIMapBaseLevelBtn>();
                        }
                        mChapterPageComDic[tmpLevelInfo.chapter].MapLevelBtnDic.Add(tmpLevelInfo.id, temStarLevelBtns[i]);
                    }
                }
            }
        }

        // DoMove does nothing while this is null.
        mMapMoverCom = GetComponentWithType<BUIMapMoverCom>();

        // All pages start hidden. No page is selected here, so CurChapterPageCom keeps its earlier
        // value until a message sets it.
        if (mChapterPageComDic != null)
        {
            foreach (var item in mChapterPageComDic)
            {
                if (item.Value == null)
                {
                    continue;
                }
                item.Value.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Messages pushed down from the parent window are handled locally and not sent back up.
    /// </summary>
    public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, params object[] _Data)
    {
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);

        DealWithMsg(_Msg, _HParam, _LParam, _Data);

    }
    /// <summary>
    /// Messages from child components are handled here first and then forwarded unchanged to the
    /// parent window, so the window sees the selection already updated.
    /// </summary>
    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, params object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);

        DealWithMsg(_Msg, _HParam, _LParam, _Data);
        m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
    }

    /// <summary>
    /// _HParam carries the UIMapData.MapMsgType and _LParam the level or chapter id it applies to.
    /// _Msg and _Data are not read.
    /// </summary>
    private void DealWithMsg(string _Msg, int _HParam, int _LParam, params object[] _Data)
    {

        UIMapData.MapMsgType tmpMsgTpye = (UIMapData.MapMsgType)_HParam;
        switch (tmpMsgTpye)
        {
            // The click takes effect only if the level's chapter page exists and has that button
            // registered. The page is switched before the button.
            case UIMapData.MapMsgType.mmtClickLevelBtn:
                {
                    var tmpLevelInfo = BBase.MAP.GetLevelInfoById(_LParam);
                    if (tmpLevelInfo != null)
                    {
                        if (mChapterPageComDic != null && mChapterPageComDic.ContainsKey(tmpLevelInfo.chapter))
                        {
                            BUIMapChapterPageCom tmpPageCom = mChapterPageComDic[tmpLevelInfo.chapter];
                            if (tmpPageCom != null && tmpPageCom.MapLevelBtnDic != null && tmpPageCom.MapLevelBtnDic.ContainsKey(_LParam))
                            {
                                CurChapterPageCom = tmpPageCom;
                                CurLevelBtn = CurChapterPageCom.MapLevelBtnDic[_LParam];
                            }

                        }
                    }


                }
                break;
            // Here _LParam is a chapter id. Clicking the chapter already shown does nothing.
            // Otherwise the new page is selected and its first registered button becomes the
            // candidate level.
            case UIMapData.MapMsgType.mmtClickChapterBtn:
                {
                    if (mChapterPageComDic != null && mChapterPageComDic.ContainsKey(_LParam))
                    {
                        BUIMapChapterPageCom tmpPageCom = mChapterPageComDic[_LParam];
                        if (tmpPageCom != null)
                        {
                            if (CurChapterPageCom != null)
                            {
                                if (CurChapterPageCom.ChapterId != tmpPageCom.ChapterId)
                                {
                                    if (tmpPageCom.MapLevelBtnDic != null)
                                    {
                                        CurChapterPageCom = tmpPageCom;

                                        // First returns the dictionary's first entry in
                                        // enumeration order; during init, normal buttons were
                                        // added before star buttons.
                                        BUIMapBaseLevelBtn tmpLevelBtn = CurChapterPageCom.MapLevelBtnDic.First().Value;
                                        if (tmpLevelBtn != null)
                                        {
                                            // The candidate is selected only if the player has a
                                            // record for that level. Otherwise the level selection
                                            // is cleared, while the new page stays selected.
                                            BMyLevelInfo tmpLevelInfo = BBase.MY.MyMap.GetMyLevelInfo(tmpLevelBtn.LevelId);
                                            if (tmpLevelInfo != null)
                                            {
                                                CurLevelBtn = tmpLevelBtn;
                                            }
                                            else
                                            {
                                                CurLevelBtn = null;
                                            }
                                        }
                                        if (m_ParentWindow != null)
                                        {
                                            // The window receives the candidate's level id even
                                            // when that level was not selected.
                                            m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)MyEventCode.EV_UI_MAP_SelectNewChapter, tmpLevelBtn.LevelId, null);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With no page selected yet, the same steps run without the
                                // same-chapter check.
                                if (tmpPageCom.MapLevelBtnDic != null)
                                {
                                    CurChapterPageCom = tmpPageCom;

                                    BUIMapBaseLevelBtn tmpLevelBtn = CurChapterPageCom.MapLevelBtnDic.First().Value;
                                    if (tmpLevelBtn != null)
                                    {
                                        BMyLevelInfo tmpLevelInfo = BBase.MY.MyMap.GetMyLevelInfo(tmpLevelBtn.LevelId);
                                        if (tmpLevelInfo != null)
                                        {
                                            CurLevelBtn = tmpLevelBtn;
                                        }
                                        else
                                        {
                                            CurLevelBtn = null;
                                        }
                                    }
                                    if (m_ParentWindow != null)
                                    {
                                        // As in the branch above, tmpLevelBtn is read, since
                                        // CurLevelBtn may have been set to null.
                                        m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)MyEventCode.EV_UI_MAP_SelectNewChapter, tmpLevelBtn.LevelId, null);
                                    }
                                }
                            }
                        }
                    }

                }
                break;
            // Refresh moves the selection to level _LParam, places the map for the player's
            // MoverLevel and tells the window. The mover is updated afterwards even if the lookup
            // failed.
            case UIMapData.MapMsgType.mmtMapRefreshData:
                {
                    var tmpLevelInfo = BBase.MAP.GetLevelInfoById(_LParam);
                    if (tmpLevelInfo != null)
                    {
                        if (mChapterPageComDic != null && mChapterPageComDic.ContainsKey(tmpLevelInfo.chapter))
                        {
                            BUIMapChapterPageCom tmpPageCom = mChapterPageComDic[tmpLevelInfo.chapter];
                            if (tmpPageCom != null && tmpPageCom.MapLevelBtnDic != null && tmpPageCom.MapLevelBtnDic.ContainsKey(_LParam))
                            {
                                CurChapterPageCom = tmpPageCom;
                                CurLevelBtn = CurChapterPageCom.MapLevelBtnDic[_LParam];
                                // LoadUIMapPos receives MoverLevel rather than _LParam, so the map
                                // is placed for where the mover stands, which can differ from the
                                // selected level.
                                CurChapterPageCom.LoadUIMapPos(BBase.MY.MyMap.MoverLevel, UIMapTransform);
                                if (m_ParentWindow != null)
                                {
                                    m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)MyEventCode.EV_UI_MAP_SelectNewChapter, _LParam, null);
                                }
                            }

                        }
                    }
                    MoveMapMover();
                }
                break;
            default:
                break;
        }
    }




    private BUIMapMoverCom mMapMoverCom;
    /// <summary>
    /// Public entry to DoMove; the refresh message also calls it.
    /// </summary>
    public void MoveMapMover()
    {
        DoMove();
    }

    /// <summary>
    /// Pressing K stops any tween on the map container and tweens its local Y to -1800 over 2
    /// seconds.
    /// </summary>
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.K))
        {
            UIMapTransform.DOKill();
            UIMapTransform.DOLocalMoveY(-1800, 2);
        }
    }

    /// <summary>
    /// Works only on the current page. If MoverLevel has a button there, the mover snaps onto it
    /// and that button's highest flag is shown. If HighestLevel is ahead, is also on this page and
    /// is below 20000, the mover tweens to it. Example: with MoverLevel 4 and HighestLevel 5 on one
    /// page, the mover sits on button 4 with its flag. The tween start hides flag 4, sets
    /// MoverLevel to 5 and scrolls the map, and completion shows flag 5.
    /// </summary>
    public void DoMove()
    {
        if (mMapMoverCom == null)
            return;
        int tmpHighestLevelId = BBase.MY.MyMap.HighestLevel;
        int tmpMoviLevelId = BBase.MY.MyMap.MoverLevel;

        if (CurChapterPageCom != null && CurChapterPageCom.MapLevelBtnDic != null)
        {
            if (CurChapterPageCom.MapLevelBtnDic.ContainsKey(tmpMoviLevelId))
            {
                BUIMapBaseLevelBtn tmpLevelBtn = CurChapterPageCom.MapLevelBtnDic[tmpMoviLevelId];
                if (tmpLevelBtn != null && mMapMoverCom != null)
                {
                    mMapMoverCom.ResetPosition(tmpLevelBtn.transform.localPosition);

                    BUIMapNorLevelBtn tmpNorLevelBtn = tmpLevelBtn as BUIMapNorLevelBtn;
                    if (tmpNorLevelBtn != null)
                    {
                        tmpNorLevelBtn.SetHighestFlagState(true);
                    }
                }
            }


            // Nothing moves when HighestLevel is equal to or below MoverLevel, so calling DoMove
            // again after a tween has started only repositions the mover.
            if (tmpHighestLevelId > tmpMoviLevelId)
            {
                if (CurChapterPageCom.MapLevelBtnDic.ContainsKey(tmpHighestLevelId))
                {
                    var tmpToLevelBtn = CurChapterPageCom.MapLevelBtnDic[tmpHighestLevelId];
                    // Ids of 20000 and above are the star range used at init, so the mover only
                    // tweens to ids below it.
                    if (tmpHighestLevelId < 20000 && tmpToLevelBtn != null && mMapMoverCom != null)
                    {

                        // The first callback runs when the tween starts, after its delay; the
                        // second runs when it completes.
                        mMapMoverCom.Move(tmpToLevelBtn.transform.localPosition, () =>
                        {
                            // The old flag is only hidden when MoverLevel is on the current page;
                            // the check above covered only the highest level.
                            BUIMapBaseLevelBtn tmpLevelBtn;
                            CurChapterPageCom.MapLevelBtnDic.TryGetValue(BBase.MY.MyMap.MoverLevel, out tmpLevelBtn);
                            BUIMapNorLevelBtn tmpNorLevelBtn = tmpLevelBtn as BUIMapNorLevelBtn;
                            if (tmpNorLevelBtn != null)
                            {
                                tmpNorLevelBtn.SetHighestFlagState(false);
                            }

                            // MoverLevel advances at tween start, not at completion, so the stored
                            // position already names the target while the mover is still
                            // travelling.
                            BBase.MY.MyMap.SetMoverLevel(BBase.MY.MyMap.HighestLevel);
                            CurChapterPageCom.UIMapMoveY(BBase.MY.MyMap.MoverLevel, UIMapTransform);
                        }, () =>
                        {
                            BUIMapNorLevelBtn tmpNorLevelBtn = tmpToLevelBtn as BUIMapNorLevelBtn;
                            if (tmpNorLevelBtn != null)
                            {
                                tmpNorLevelBtn.SetHighestFlagState(true);
                            }
                        });


                    }
                }
            }
        }
    }
}
