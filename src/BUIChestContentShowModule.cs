/*
 * Shows the contents of one chest gift from BBase.MY.MyChestGift and lets the player receive it. A
 * caller sends CallUIModuleDo with HParam 3 and the chest index in LParam. SetButtonState then
 * reads that chest's state and, only for an active chest, builds the reward rows before the panel
 * scales open. HParam 4 closes the panel with the shrink tween. Receiving marks the chest
 * finished, closes the panel and tells the parent window with HParam 5. Every CloseUIModule also
 * tells the window with HParam 1, so the receive path sends 1 and then 5.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class BUIChestContentShowModule : BUIBaseModule
{
    public GameObject ParentPanel;
    public float ScaleTime = 0.4f;
    public BUIChestRewardItermComponet ChestItermPrefab;
    public Transform ContentTrans;
    public BUIChestPopupReceivingButton ReceivingButton;
    public BUIChestPopoupCloseButton CloseButton;
    public Image ReceivedBtnImage;

    public ICSoundEFF Mod_Sound_Receive;
    public ICSoundEFF Mod_Sound_Close;

    /// <summary>
    /// Index into BBase.MY.MyChestGift, set only from LParam of message 3. SetButtonState,
    /// InitPlaneData and the open check all index with it.
    /// </summary>
    private int m_CurIndex;
    private List<BGiftData.ItemData> CurRewardDataList;
    /// <summary>
    /// Icon cache shared by this module's reward rows, keyed by item data and kept across closes.
    /// </summary>
    public Dictionary<BGiftData.ItemData, Sprite> ChestSpriteDic;
    /// <summary>
    /// Set only in InitPlaneData, which runs only for an active chest; GetChestRewardClick passes
    /// it to SetChestFinishState.
    /// </summary>
    private BTaskData.ChestGift CurChest;

    protected override void Awake()
    {
        base.Awake();
        if (ReceivingButton == null)
        {
            ReceivingButton = GetComponentInChildren<BUIChestPopupReceivingButton>();
        }
        if (CloseButton == null)
        {
            CloseButton = GetComponentInChildren<BUIChestPopoupCloseButton>();
        }
        if (ChestSpriteDic == null)
        {
            ChestSpriteDic = new Dictionary<BGiftData.ItemData, Sprite>();
        }
    }
   
    public void SetButtonState()
    {
        // Rows are built here, and only for gsActive. Sleep closes the module, finished shows the
        // received image and closes, and other states do nothing.
        switch (BBase.MY.MyChestGift[m_CurIndex].CurState)
        {
            case BTaskData.GiftState.gsSleep:
                CloseUIModule();
                break;
            case BTaskData.GiftState.gsActive:
                WaitReceivingState();
                InitPlaneData();
                break;
            case BTaskData.GiftState.gsFinished:
                ReceivedState();
                CloseUIModule();
                break;
            default:
                break;
        }
    }

    public void OpenPlaneAnim(UnityAction _Action)
    {
        if (ParentPanel != null)
        {
            ParentPanel.SetActive(true);
        }
        // ParentPanel is shown before the module opens. The plane then scales from zero to one
        // with an InOutBack ease over ScaleTime seconds.
        OpenUIModule();
        this.transform.localScale= Vector3.zero;
        this.transform.DOScale(Vector3.one, ScaleTime).SetEase(Ease.InOutBack).OnComplete(()=>{
            _Action.Invoke(); 
        });
    }

    public void ClosePlaneAnim(UnityAction _Action)
    {
        this.transform.localScale = Vector3.one;
        // CloseUIModule runs when the shrink ends, so the HParam 1 message to the window and the
        // row cleanup happen after the animation, and _Action after that.
        this.transform.DOScale(Vector3.zero, ScaleTime).OnComplete(()=>
        {
            CloseUIModule();
            _Action.Invoke();
        });
    }
    
    public void GetChestRewardClick()
    {
        if (Mod_Sound_Receive != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_Sound_Receive);
        }
        // The receive button is swapped for the received image at once, before the chest is marked
        // finished and before the tween starts.
        ReceivedState();
        BBase.MY.SetChestFinishState(CurChest);
        ClosePlaneAnim(() =>
        {
            if (m_ParentWindow == null)
            {
                m_ParentWindow = GetComponentInParent<BUIAchievementWindow>();
            }
            // HParam 5 with the reward list follows the HParam 1 that CloseUIModule already sent.
            // The list survives because closing destroys only rows.
            m_ParentWindow.OnModuleCall(this, string.Empty, 5, 0, CurRewardDataList);
        });
    }

    public override void InitBaseMoudle(NL.U3D.UI.WindowFram.WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);
    }
    public void InitPlaneData()
    {
        if (m_UIComponentList != null && m_UIComponentList.Count > 0)
        {
            foreach (var uicmp in m_UIComponentList)
            {
                if (uicmp is BUIChestRewardItermComponet)
                {
                    // Each row's GameObject is destroyed here and the row is dropped from the
                    // list below.
                    Destroy(uicmp.gameObject);
                }
            }
            // Only reward rows are removed, so any other components registered in the list stay.
            m_UIComponentList.RemoveAll(c => c is BUIChestRewardItermComponet);
        }

        if (CurRewardDataList == null)
        {
            CurRewardDataList = new List<BGiftData.ItemData>();
        }
        if (CurRewardDataList.Count > 0)
        {
            CurRewardDataList.Clear();
        }

        // The chest is read again from BBase.MY by m_CurIndex on every build, so the rows match
        // the current gift entry.
        CurChest = BBase.MY.MyChestGift[m_CurIndex];
        CurRewardDataList = BBase.MY.GetGiftItemList(CurChest);
        if (CurRewardDataList != null && CurRewardDataList.Count > 0)
        {
            for (int i = 0; i < CurRewardDataList.Count; i++)
            {
                if (ChestItermPrefab != null && ContentTrans != null)
                {
                    BUIChestRewardItermComponet ChestRewardIterm = Instantiate<BUIChestRewardItermComponet>(ChestItermPrefab);
                    // Local rotation, position and scale are reset next because SetParent keeps
                    // world placement by default.
                    ChestRewardIterm.transform.SetParent(ContentTrans);
                    ChestRewardIterm.transform.localRotation = Quaternion.identity;
                    ChestRewardIterm.transform.localPosition = Vector3.zero;
                    ChestRewardIterm.transform.localScale = Vector3.one;
                    // Registered before OnInit so later rebuilds and closes can destroy it. OnInit
                    // passes this module, which the row casts to reach ChestSpriteDic.
                    m_UIComponentList.Add(ChestRewardIterm);
                    ChestRewardIterm.OnInit(this, CurRewardDataList[i]);
                }

            }
        }
    }
    /// <summary>
    /// Shows the receive button and hides the received image; ReceivedState does the reverse.
    /// </summary>
    public void WaitReceivingState()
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
    public void ReceivedState()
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
    public override void CallUIModuleDo(string _Msg, int _HParam = 0, int _LParam = 0, object[] _Data = null)
    {
        // The base call goes to CallModuleDo with the same arguments.
        base.CallModuleDo(_Msg, _HParam, _LParam, _Data);
        switch (_HParam)
        {

            case 3:
                m_CurIndex = _LParam;
                SetButtonState();
                // SetButtonState has already closed the module for sleep and finished chests, so
                // only other states scale open. Example: LParam 2 with an active third chest
                // builds its rows and opens.
                if (BBase.MY.MyChestGift[m_CurIndex].CurState != BTaskData.GiftState.gsSleep && BBase.MY.MyChestGift[m_CurIndex].CurState != BTaskData.GiftState.gsFinished)
                {
                    OpenPlaneAnim(()=>{
                        return;
                    });
                }
                break;

            case 4:
                ClosePlaneAnim(()=>
                {
                    return;
                });
                break;

            default:
                break;
        }

    }
    public override void CloseUIModule()
    {
        base.CloseUIModule();
        if (ParentPanel!=null)
        {
            ParentPanel.SetActive(false);
        }
        if (m_UIComponentList != null && m_UIComponentList.Count > 0)
        {
            foreach (var uicmp in m_UIComponentList)
            {
                if (uicmp is BUIChestRewardItermComponet)
                {
                    Destroy(uicmp.gameObject);
                }
            }
            m_UIComponentList.Clear();
        }

        // Every close, whether from the tween or from SetButtonState, tells the achievement window
        // with HParam 1 and the current reward list. The window is looked up in the parents while
        // it is unset.
        if (m_ParentWindow == null)
        {
            m_ParentWindow = GetComponentInParent<BUIAchievementWindow>();
        }
        m_ParentWindow.OnModuleCall(this, string.Empty, 1, 0, CurRewardDataList);
    }

    public void CloseClick()
    {
        if (Mod_Sound_Close != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_Sound_Close);
        }
        ClosePlaneAnim(()=>
        {
            return;
        });
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
        // Both buttons send HParam 0, so the sender's type picks the action.
        if (_Who is BUIChestPopoupCloseButton)
        {
            CloseClick();
        }
        else if (_Who is BUIChestPopupReceivingButton)
        {
            GetChestRewardClick();
        }
    }
}
