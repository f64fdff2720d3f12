/*
 * A chapter toggle in the map's chapter list. The owning module calls OnInitChapterToggle with a
 * chapter id, which fills the name and star texts. It then picks the locked or unlocked look from
 * whether the player's map data holds info for that chapter. The CurTgeState setter restyles only
 * when the state actually changes. Selecting the toggle shows the selected flag, plays the click
 * sound and reports cmtClickChapterTge with the chapter id to the parent module. An
 * mmtMapRefreshData message passed in through CallComponentDo re-runs the lock check.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIMapChapterTge : BUIBaseToggleComponet
{
    //章节名字文本
    public Text ChapterNameTx;
    //选中标记GameObject
    public GameObject SelectedFlagGo;
    //章节图片(选中和未选中用同一个)
    public Image ChapterImg;
    //章节星级文本
    public Text ChapterStarTx;

    //章节已解锁的Toggle颜色
    public Color UnlockedClr;

    //章节未解锁的Toggle颜色
    public Color LockedClr;

    /// <summary>
    /// Holds the enum's default value until the first assignment; the setter skips styling whenever
    /// the new value equals the stored one.
    /// </summary>
    ChapterTgeState mCurTgeState;

    public ICSoundEFF Mod_SE_Click;

    /// <summary>
    /// Set by OnInitChapterToggle and used for the title, the chapter lookups and as the low
    /// parameter of the click message.
    /// </summary>
    int mChapterId; 
    public ChapterTgeState CurTgeState
    {
        get { return mCurTgeState; }
        set
        {
            // Style first, then store, so SetChapterToggleState runs only on a real change and
            // repeated refreshes with the same state do nothing.
            if (mCurTgeState != value)
            {
                SetChapterToggleState(value);

                mCurTgeState = value;
            }
        }
    }
    public override void OnInit(BUIBaseModule _ParentModule,object[] _Data)
    {
        base.OnInit(_ParentModule,_Data);
    }

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
        // The high parameter is read as a UIMapData.MapMsgType; the message string is not looked
        // at.
        DealWithMsg(_Msg, _HParam, _LParam, _Data);
    }

    public void OnInitChapterToggle(int _ChapterId)
    {
        mChapterId = _ChapterId;

        if (ChapterNameTx != null)
        {
            // For chapter id 3 the title reads 第 3 章.
            ChapterNameTx.text = string.Format("第 {0} 章", mChapterId);
        }

        BMChapter curChapter = BBase.MAP.GetChapterInfoById(mChapterId);

        if (ChapterStarTx != null && curChapter != null)
        {
            // Shows the map-wide LevelStarSum over this chapter's unlockstar, e.g. 12 / 30;
            // skipped when BBase.MAP has no entry for the id.
            ChapterStarTx.text = string.Format("{0} / {1}" , BBase.MY.MyMap.LevelStarSum , curChapter.unlockstar);
        }
        RefreshChapterToggle();
    }
    void RefreshChapterToggle()
    {
        // A chapter counts as unlocked exactly when the player's map data returns info for it; a
        // null result means locked.
        BMyChapterInfo bchapter = BBase.MY.MyMap.GetMyChapterInfo(mChapterId);
        if (bchapter != null)
        {
            CurTgeState = ChapterTgeState.clsUnlockedChapter;
        }
        else
        {
            CurTgeState = ChapterTgeState.clsLockedChapter;
        }
    }

    public override void ToggleCheck(bool _IsSelect)
    {
        base.ToggleCheck(_IsSelect);

        if(SelectedFlagGo != null)
        {
            SelectedFlagGo.SetActive(_IsSelect);
        }

        if (_IsSelect == true)
        {
            if (Mod_SE_Click != null)
            {
                ICSoundPlayer.Instance.PlaySound(Mod_SE_Click);
            }

            if (m_ParentModule != null)
            {
                // Tells the module which chapter was picked: the high parameter is the click
                // message type and the low parameter is the chapter id.
                m_ParentModule.OnComponentCall(this, string.Empty, (int)UIMapData.MapComponentMsgType.cmtClickChapterTge, mChapterId, null);
            }
        }
    }


    void SetChapterToggleState(ChapterTgeState _ChapterState)
    {
        switch (_ChapterState)
        {
            // clsNone changes nothing, leaving whatever colors and interactable flag were applied
            // last.
            case ChapterTgeState.clsNone:
                break;
            case ChapterTgeState.clsLockedChapter:
                LockedChapterToggle();
                break;
            case ChapterTgeState.clsUnlockedChapter:
                UnlockedChapterToggle();
                break;
        }
    }
    /// <summary>
    /// 已解锁章节Toggle状态
    /// </summary>
    void UnlockedChapterToggle()
    {
        if (CurToggle != null)
        {
            // Unlocked toggles accept input; the star text and image share UnlockedClr, while the
            // name text keeps its own color.
            CurToggle.interactable = true;
        }

        if (ChapterStarTx != null)
        {
            ChapterStarTx.color = UnlockedClr;
        }
        if(ChapterImg != null)
        {
            ChapterImg.color = UnlockedClr;
        }
    }

    /// <summary>
    /// 未解锁章节Toggle状态
    /// </summary>
    void LockedChapterToggle()
    {
        if (CurToggle != null)
        {
            // Turning off interaction stops the player from selecting a locked chapter.
            CurToggle.interactable = false;
        }

        if (ChapterStarTx != null)
        {
            ChapterStarTx.color = LockedClr;
        }
        if (ChapterImg != null)
        {
            ChapterImg.color = LockedClr; ;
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
                   // Only the lock state is refreshed; the star text keeps the value written
                   // during init.
                   RefreshChapterToggle();
                }
                break;
            default:
                break;
        }
    }
}
