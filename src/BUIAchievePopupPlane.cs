/*
 * Shows the reward popup for one achievement task. A window sends CallModuleDo with HParam 6 and a
 * task. The plane then fetches the task's gift items and builds one reward row per item under
 * ContentTrans. It also switches between the receive button and the received image according to
 * the task's gift state, and scales itself open unless that state is sleep or finished. The close
 * and receive buttons report back through OnComponentCall and are told apart by their type.
 * Receiving claims the gift through BBase.MY, runs the close tween, and then tells the parent
 * window with HParam 2 and the reward list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class BUIAchievePopupPlane : BUIBaseModule
{
    public GameObject ParentPanel;
    public float ScaleTime = 0.4f;
    public BUIAchieveRewardItermCompent AchieveItermPrefab;
    public Transform ContentTrans;
    public BuiAchievePopupReceiveButton ReceivingButton;
    public BUIAchievePopupCloseButton CloseButton;
    public Image ReceivedBtnImage;


    /// <summary>
    /// Gift items of CurTask. They are replaced on each InitPlaneData and still held after closing,
    /// so the receive callback can hand them to the window.
    /// </summary>
    private List<BGiftData.ItemData> CurAchieveDataList;
    /// <summary>
    /// Sprite cache shared by all reward rows of this plane, keyed by item data. It is created in
    /// Awake when not set in the Inspector and never cleared here, so icons loaded once are reused
    /// on later openings.
    /// </summary>
    public Dictionary<BGiftData.ItemData, Sprite> AchieveSpriteDic;
    public int ID;
    /// <summary>
    /// Task shown now; it is set only by CallModuleDo and read by InitPlaneData, SetButtonState and
    /// GetAchievementRewardClick.
    /// </summary>
    public BTaskData.AchievementTask CurTask;

    public ICSoundEFF Mod_Sound_Receive;
    public ICSoundEFF Mod_Sound_Close;

    /// <summary>
    /// Fills the button references from children when they are not assigned, and makes sure the
    /// sprite cache exists before any row reads it.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        if (ReceivingButton == null)
        {
            ReceivingButton = GetComponentInChildren<BuiAchievePopupReceiveButton>();
        }
        if (CloseButton == null)
        {
            CloseButton = GetComponentInChildren<BUIAchievePopupCloseButton>();
        }
        if (AchieveSpriteDic == null)
        {
            AchieveSpriteDic = new Dictionary<BGiftData.ItemData, Sprite>();
        }
    }

    public void InitPlaneData()
    {
        if (m_UIComponentList != null && m_UIComponentList.Count > 0)
        {
            foreach (var uicmp in m_UIComponentList)
            {
                if (uicmp is BUIAchieveRewardItermCompent)
                {
                    // Old rows are removed together with their GameObjects before new ones are made.
                    Destroy(uicmp.gameObject);
                }
            }
            m_UIComponentList.Clear();
        }

        // When CurTask is null the list stays empty, so no rows are built.
        if (CurAchieveDataList == null)
        {
            CurAchieveDataList = new List<BGiftData.ItemData>();
        }
        if (CurAchieveDataList.Count > 0)
        {
            CurAchieveDataList.Clear();
        }
        if (CurTask != null)
        {
            CurAchieveDataList = BBase.MY.GetGiftItemList(CurTask);
        }

        if (CurAchieveDataList != null && CurAchieveDataList.Count > 0)
        {
            for (int i = 0; i < CurAchieveDataList.Count; i++)
            {
                if (AchieveItermPrefab != null && ContentTrans != null)
                {
                    BUIAchieveRewardItermCompent AchieveIterm = Instantiate<BUIAchieveRewardItermCompent>(AchieveItermPrefab);
                    // SetParent keeps world placement by default, so the local position, scale and
                    // rotation are reset next to sit the row at the content origin.
                    AchieveIterm.transform.SetParent(ContentTrans);
                    AchieveIterm.transform.localPosition = Vector3.zero;
                    AchieveIterm.transform.localScale = Vector3.one;
                    AchieveIterm.transform.localRotation = Quaternion.identity;
                    // The row is registered before OnInit so that InitPlaneData and CloseUIModule
                    // can find and destroy it later. OnInit gets this plane as parent, which the
                    // row casts to reach AchieveSpriteDic.
                    m_UIComponentList.Add(AchieveIterm);
                    AchieveIterm.OnInit(this, CurAchieveDataList[i]);
                }
            }
        }
    }

    public void SetButtonState()
    {
        if (CurTask != null)
        {
            // Sleep closes the plane, active shows the receive button, and finished shows the
            // received image and then closes. Other states change nothing.
            switch (CurTask.CurGiftState)
            {
                case BTaskData.GiftState.gsSleep:
                    CloseUIModule();
                    break;
                case BTaskData.GiftState.gsActive:
                    ActiveState();
                    break;
                case BTaskData.GiftState.gsFinished:
                    FinishedState();
                    CloseUIModule();
                    break;
                default:
                    break;
            }
        }
    }

    public void OpenPlaneAnim(UnityAction _Action)
    {
        OpenUIModule();
        if (ParentPanel != null)
        {
            ParentPanel.SetActive(true);
        }
        // Starting from zero scale, the InOutBack ease overshoots slightly before settling at one
        // over ScaleTime seconds. _Action runs only once the tween completes.
        this.transform.localScale = Vector3.zero;
        this.transform.DOScale(Vector3.one, ScaleTime).SetEase(Ease.InOutBack).OnComplete(() =>
        {
            _Action.Invoke();
        });
    }

    public void ClosePlaneAnim(UnityAction _Action)
    {
        this.transform.localScale = Vector3.one;
        // CloseUIModule runs after the shrink tween so the panel stays visible while it animates.
        // _Action follows it, so callbacks run with the rows already destroyed.
        this.transform.DOScale(Vector3.zero, ScaleTime).OnComplete(() =>
        {
            CloseUIModule();
            _Action.Invoke();
        });
    }

    public void GetAchievementRewardClick()
    {
        if (Mod_Sound_Receive != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_Sound_Receive);
        }
        if (CurTask != null)
        {
            // The gift is claimed and the buttons are switched before the close tween starts, so
            // neither waits for the animation.
            BBase.MY.GetAchievementTaskGift(CurTask);
        }
        FinishedState();
        ClosePlaneAnim(() =>
        {
            if (m_ParentWindow == null)
            {
                m_ParentWindow = GetComponentInParent<BUIAchievementWindow>();
            }
            // HParam 2 tells the achievement window that rewards were taken. CurAchieveDataList is
            // still filled here because CloseUIModule destroys rows, not data.
            m_ParentWindow.OnModuleCall(this, string.Empty, 2, 0, CurAchieveDataList);
        });
    }

    public void OnCloseClick()
    {
        if (Mod_Sound_Close != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_Sound_Close);
        }
        // The no-op callback means this close only hides the plane and sends no message to the
        // parent window.
        ClosePlaneAnim(() =>
        {
            return;
        });
    }

    /// <summary>
    /// Shows the receive button and hides the received image; FinishedState does the reverse. Both
    /// skip references that are null.
    /// </summary>
    public void ActiveState()
    {
        if (ReceivedBtnImage != null)
        {
            ReceivedBtnImage.gameObject.SetActive(false);
        }
        if (ReceivingButton != null)
        {
            ReceivingButton.gameObject.SetActive(true);
            ReceivingButton.enabled = true;
        }
    }

    public void FinishedState()
    {
        if (ReceivedBtnImage != null)
        {
            ReceivedBtnImage.gameObject.SetActive(true);
        }
        if (ReceivingButton != null)
        {
            ReceivingButton.gameObject.SetActive(false);
            ReceivingButton.enabled = false;
        }
    }

    public override void CallModuleDo(string _Msg, int _HParam, int _LParam, object _Data)
    {
        base.CallModuleDo(_Msg, _HParam, _LParam, _Data);
        // HParam 6 is the only message handled here; other values go only through the base call.
        switch (_HParam)
        {
            case 6:
                // A bool false closes the plane with the tween; true is ignored.
                if (_Data is bool)
                {
                    if (!(bool)_Data)
                    {
                        ClosePlaneAnim(() =>
                        {
                            return;
                        });
                    }
                }
                else if (_Data is BTaskData.AchievementTask)
                {
                    CurTask = (BTaskData.AchievementTask)_Data;
                    InitPlaneData();
                    SetButtonState();
                    // SetButtonState has already closed the plane for sleep and finished tasks, so
                    // only the remaining states open. Example: a gsActive task builds its rows,
                    // shows the receive button and scales in.
                    if (CurTask.CurGiftState != BTaskData.GiftState.gsSleep && CurTask.CurGiftState != BTaskData.GiftState.gsFinished)
                    {
                        OpenPlaneAnim(() =>
                        {
                            return;
                        });
                    }
                }
                break;
            default:
                break;
        }
    }

    public override void CloseUIModule()
    {
        // Besides the base close, hides ParentPanel, destroys every reward row and then empties
        // the whole component list.
        base.CloseUIModule();
        if (ParentPanel != null)
        {
            ParentPanel.SetActive(false);
        }
        if (m_UIComponentList != null && m_UIComponentList.Count > 0)
        {
            foreach (var uicmp in m_UIComponentList)
            {
                if (uicmp is BUIAchieveRewardItermCompent)
                {
                    Destroy(uicmp.gameObject);
                }
            }
            m_UIComponentList.Clear();
        }
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
        // Both buttons send HParam 0 and no data, so the sender's type alone picks the action.
        if (_Who is BUIAchievePopupCloseButton)
        {
            OnCloseClick();
        }
        else if (_Who is BuiAchievePopupReceiveButton)
        {
            GetAchievementRewardClick();
        }
    }
}
