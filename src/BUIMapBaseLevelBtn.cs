/*
 * Map level button whose look comes from the player's save. OnInitLevelBtn caches the level
 * definition and the player's record for it, RefreshLevelBtn picks locked, unfinished or finished,
 * and the CurLevelState setter applies the matching visuals. Clicks are reported to the parent
 * module as a level-click message carrying LevelId. Selection highlighting is separate and is
 * toggled through SelectedLevelBtn and DeselectedLevelBtn. Subclasses can override the visuals for
 * each state.
 */
using System;
using NL.U3D.UI.WindowFram;
using UnityEngine;
using UnityEngine.UI;

//关卡按钮脚本
public class BUIMapBaseLevelBtn : BUIBaseComponent
{
    #region 关卡按钮的初始化

    [Header("BUIMapBaseLevelBtn:")]
    public Int32 LevelId;
    public Button LevelBtn;


    public Color UnlockedClr;
    public Color LockedClr;
    public Color SelectedClr;
    public Color DeselectedClr;
    public GameObject SelectedAnim;
    public GameObject SelectedFlag;

    private LevelBtnState mCurLevelState;

    public ICSoundEFF Mod_SE_Click;
    #endregion

    protected BMLevel mLevelInfo;
    protected BMyLevelInfo mMyLevelInfo;

    public LevelBtnState CurLevelState
    {
        get { return mCurLevelState; }
        // Visuals are applied only when the state changes, so reassigning the current state does
        // nothing; SetLevelBtnState runs before the field is updated.
        set
        {
            if (mCurLevelState != value)
            {
                SetLevelBtnState(value);
                mCurLevelState = value;
            }
        }
    }

    public override void OnInit(BUIBaseModule _ParentModule, object _Data)
    {
        base.OnInit(_ParentModule, _Data);
    }

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }

    #region BUIBaseComponent-Methods

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// _LevelInfo must not be null, since its id is read at once. The player's record may be null,
    /// and RefreshLevelBtn then treats the level as locked.
    /// </summary>
    public virtual void OnInitLevelBtn(BMLevel _LevelInfo)
    {
        mLevelInfo = _LevelInfo;
        LevelId = mLevelInfo.id;

        mMyLevelInfo = BBase.MY.MyMap.GetMyLevelInfo(LevelId);
        RefreshLevelBtn();
    }

    #endregion

    #region  ICMapLevelBtn接口实现

    /// <summary>
    /// Plays the click sound if one is set and sends mmtClickLevelBtn with LevelId as _LParam to
    /// the parent module; nothing is sent when there is no parent.
    /// </summary>
    public virtual void OnClick()
    {
        if (Mod_SE_Click!=null)
        {
                ICSoundPlayer.Instance.PlaySound(Mod_SE_Click);
        }
        Debug.Log("关卡：" + LevelId);
        if (m_ParentModule != null)
            m_ParentModule.OnComponentCall(this, String.Empty, (int) (UIMapData.MapMsgType.mmtClickLevelBtn), LevelId, null);
    }

    private void SetLevelBtnState(LevelBtnState _LevelState)
    {
        switch (_LevelState)
        {
            case LevelBtnState.lbsNone:
                break;
            case LevelBtnState.lbsLockedLevel:
                LockedButton();
                break;
            case LevelBtnState.lbsUnfinishedLevel:
                UnlockedUnfinishButton();
                break;
            case LevelBtnState.lbsFinishedLevel:
                UnlockedFinishButton();
                break;
        }
    }

    protected virtual void UnlockedFinishButton()
    {
        UnlockedButton();
    }

    protected virtual void UnlockedUnfinishButton()
    {
        UnlockedButton();
    }

    /// <summary>
    /// Entering the locked, unfinished or finished state also clears the selection flag and
    /// animation, so a state change drops any highlight.
    /// </summary>
    protected virtual void UnlockedButton()
    {
        if (LevelBtn != null)
            LevelBtn.enabled = true;
        if (SelectedFlag != null)
            SelectedFlag.SetActive(false);
        if (SelectedAnim != null)
            SelectedAnim.SetActive(false);
    }

    protected virtual void LockedButton()
    {
        if (LevelBtn != null)
            LevelBtn.enabled = false;
        if (SelectedFlag != null)
            SelectedFlag.SetActive(false);
        if (SelectedAnim != null)
            SelectedAnim.SetActive(false);
    }

    /// <summary>
    /// A level counts as reached only when the save holds a record for it and a record was cached
    /// at init. lsFinish means finished, any other record state means unfinished, and no record
    /// means locked.
    /// </summary>
    protected virtual void RefreshLevelBtn()
    {
        if (BBase.MY.MyMap.IsContainMyLevelInfo(LevelId) && mMyLevelInfo != null)
        {
            if (mMyLevelInfo.LevelState == EMyLevelState.lsFinish)
            {
                CurLevelState = LevelBtnState.lbsFinishedLevel;
            }
            else
            {
                CurLevelState = LevelBtnState.lbsUnfinishedLevel;
            }
        }
        else
        {
            CurLevelState = LevelBtnState.lbsLockedLevel;
        }
    }

    #endregion

    #region BUIBaseComponent-Methods

    public virtual void SelectedLevelBtn()
    {
        if (SelectedFlag != null)
            SelectedFlag.SetActive(true);
        if (SelectedAnim != null)
            SelectedAnim.SetActive(true);
    }

    public virtual void DeselectedLevelBtn()
    {
        if (SelectedFlag != null)
            SelectedFlag.SetActive(false);
        if (SelectedAnim != null)
            SelectedAnim.SetActive(false);
    }

    #endregion
}
