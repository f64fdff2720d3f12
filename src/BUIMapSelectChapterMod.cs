/*
 * A UI module that gathers every chapter toggle beneath it, numbers them, and shows or hides them
 * as a group. InitBaseMoudle builds the id-to-toggle dictionary. Start then calls ShowChapterBtn
 * once, which flips the shown flag from false to true. A click from the show-list button flips
 * visibility again. Every component call is also checked for a map refresh and then forwarded to
 * the parent window; on a refresh for a level, that level's chapter toggle is switched on alone in
 * its group.
 */
using System.Collections.Generic;
using NL.U3D.UI;
using UnityEngine;

public class BUIMapSelectChapterMod : BUIBaseModule
{

    //章节列表(索引ID为最后一个章节，为1)
    private Dictionary<int, BUIMapChapterTge> mChapterBtnDic;

    //标记是否显示章节Btn  false:不显示 、true:显示
    private bool mIsShowChapterBtn;


    protected override void Awake()
    {
        base.Awake();
    }
    // Use this for initialization
    void Start()
    {
        ShowChapterBtn();
    }
    public override void InitBaseMoudle(NL.U3D.UI.WindowFram.WindowBehaviour _ParentWindow,object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);
        InitChapterBtnList();
    }

    public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);

        DealWithMsg(_Msg, _HParam, _LParam, _Data);
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);

        if (_Who is BUIMapShowChapterListBtn)
        {
            // Any click from the show-list button flips chapter visibility; clicks from chapter
            // toggles fall through to the message handling and forwarding below.
            ShowChapterBtn();
        }else if (_Who is BUIMapChapterTge)
        {

        }

        DealWithMsg(_Msg, _HParam, _LParam, _Data);

        // Forwarded unchanged, so the window receives the chapter click message together with its
        // chapter id.
        m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
    }

    void InitChapterBtnList()
    {
        if (mChapterBtnDic == null)
        {
            mChapterBtnDic = new Dictionary<int, BUIMapChapterTge>();
        }

        // Cleared so that running init again does not add duplicate keys.
        mChapterBtnDic.Clear();

        BUIMapChapterTge[] tmpChGo = GetComponentsInChildren<BUIMapChapterTge>();
        if (tmpChGo != null)
        {
            for (int i = 0; i < tmpChGo.Length; i++)
            {
                if (tmpChGo[i] != null)
                {
                    
                    // With 4 toggles found, index 0 gets id 4 and index 3 gets id 1.
                    tmpChGo[i].OnInitChapterToggle(tmpChGo.Length - i);

                    mChapterBtnDic.Add(tmpChGo.Length - i , tmpChGo[i]);

                }
            }
        }
    }

    private void ShowChapterBtn()
    {
        // The flag is flipped before the loop; the dictionary is rebuilt here if init has not
        // filled it yet.
        mIsShowChapterBtn = !mIsShowChapterBtn;
        if (mChapterBtnDic == null || mChapterBtnDic.Count < 1)
        {
            InitChapterBtnList();
        }

        if (mChapterBtnDic != null)
        {
            foreach (KeyValuePair<int, BUIMapChapterTge> itm in mChapterBtnDic)
            {
                if (itm.Value == null)
                {
                    continue;
                }

                // Compares activeInHierarchy, so a toggle hidden only by an inactive parent is
                // still set active when the list should show.
                if (itm.Value.gameObject.activeInHierarchy != mIsShowChapterBtn)
                {
                    itm.Value.gameObject.SetActive(mIsShowChapterBtn);
                }
            }
        }
    }

    /// <summary>
    /// 消息处理
    /// </summary>
    /// <param name="_Msg"></param>
    /// <param name="_HParam"></param>
    /// <param name="_LParam"></param>
    /// <param name="_Data"></param>
    void DealWithMsg(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        UIMapData.MapMsgType msgType = (UIMapData.MapMsgType)_HParam;
        switch (msgType)
        {
            case UIMapData.MapMsgType.mmtNone:
                break;
            case UIMapData.MapMsgType.mmtMapRefreshData:
                {
                    // In this message the low parameter is a level id, and that level's chapter
                    // field picks the toggle.
                    BMLevel bLevel = BBase.MAP.GetLevelInfoById(_LParam);
                    if (bLevel != null && mChapterBtnDic != null && mChapterBtnDic.ContainsKey(bLevel.chapter))
                    {
                        BUIMapChapterTge mTge = mChapterBtnDic[bLevel.chapter];
                        if (mTge != null && BBase.MY.MyMap.MyChapters != null)
                        {
                            // Clearing the whole group first leaves this chapter's toggle as the
                            // only one on.
                            mTge.CurToggle.group.SetAllTogglesOff();
                            mTge.CurToggle.isOn = true;
                        }
                    }
                }
                break;
            default:
                break;
        }
    }
}
