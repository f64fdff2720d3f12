/*
 * Shows one reward row for an unlimited floor: a prompt with the floor number, a row of reward
 * item icons and a claim button. InitUnlimitedLevelItem places the row under a parent and builds
 * the icons through InitRewardItem. It then registers the floor with BBase.MY and picks one of
 * three looks from the state BBase.MY reports for that floor. OnGetGiftClick parses the same
 * reward string again, adds each item to the player, reports the floor as claimed and switches to
 * the claimed look. mReward must be set by InitUnlimitedLevelItem before a click can do anything.
 */
using UnityEngine;
using System.Collections.Generic;

//------------------------------摘要----------------------------
//  文件名：BUILevelDropReward_Unlimited
//  时间：2015.8.31
//------------------------------------------------------------


using UnityEngine.UI;
public class BUILevelDropReward_Unlimited : MonoBehaviour
{

    /// <summary>
    /// Copied from the reward's level in InitUnlimitedLevelItem; it is the key for the
    /// AddUnlimitedReward, GetUnlimitedRewardState and ReceiveUnlimitedReward calls.
    /// </summary>
    public int UnlimitedFloor;  //可以领取奖励的层数
    public Button ReceivingBtn;           //领取按钮
    public Image ReceivingBtnText;        //领取按钮文字
    public Text TipTex;                 //奖励提示
    public GameObject ReceivingGo;              //领取按钮
    public GameObject ReceivedSign;             //已领取标识
    public Color32 TipUnlockClr;                //可以领取奖励时 奖励信息的文字颜色
    public Color32 ReceivingLockTextClr;        //领取按钮禁用时的文字颜色

    public Transform ContentTf;
    public BUIComRewardItem Mod_RewardItemPrefab;

    //---------------------音效控制
    public ICSoundEFF Mod_SE_ClickBt;

    /// <summary>
    /// Reward data given to InitUnlimitedLevelItem; while it is null, OnGetGiftClick grants
    /// nothing.
    /// </summary>
    private BUReward mReward;

    /// <summary>
    /// Icons created by InitRewardItem, kept so that a later call can destroy them before building
    /// new ones.
    /// </summary>
    private List<BUIComRewardItem> mRewardList;

    protected void Awake()
    {
        // Replaces any Inspector value with the first Button on this object or its children, so
        // the listener below is bound to that button.
        ReceivingBtn = GetComponentInChildren<Button>();

        if (ReceivingBtn != null)
        {
            ReceivingBtn.onClick.AddListener(OnGetGiftClick);
        }
    }

    void OnEnable()
    {

    }

    /// <summary>
    /// Nothing happens unless BBase.MY and mReward are both set and the reward string parses to a
    /// group; the click sound plays in every case.
    /// </summary>
    public void OnGetGiftClick()
    {
        if (Mod_SE_ClickBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_ClickBt);
        }

        if (BBase.MY!=null&& mReward!=null)
        {
            // Same ';'-separated string and separator as InitRewardItem uses, so the items granted
            // match the icons shown.
            BDItemGroup tmpItemGroup = BDItemGroup.CreateFromStr(mReward.reward, ';');
            if (tmpItemGroup != null)
            {
                foreach (var item in tmpItemGroup.AsArry)
                {
                    // Null entries are skipped; each other item is added with its own ID and
                    // count.
                    if (item == null)
                    {
                        continue;
                    }
                    BBase.MY.AddItem(item.ID, item.Count, 2);
                }

                // The floor is marked claimed only after every item is added, and ReceivedState
                // then hides the button so the row cannot be claimed again.
                BBase.MY.ReceiveUnlimitedReward(UnlimitedFloor);
                ReceivedState();
            }
        }
    }


    /// <summary>
    /// Look for the rsSleep state: white tip text, a visible button that is neither interactable
    /// nor enabled and is tinted ReceivingLockTextClr, and a hidden claimed sign.
    /// </summary>
    private void LockState()
    {
        if (TipTex!=null)
        {
            TipTex.color = Color.white;
        }

        if (ReceivingBtn!=null)
        {
            ReceivingBtn.gameObject.SetActive(true);
            ReceivingBtn.interactable = false;
            ReceivingBtn.image.color=ReceivingLockTextClr;
            ReceivingBtn.enabled=false;
        }

        if (ReceivingBtnText != null)
        {
            ReceivingBtnText.color= ReceivingLockTextClr;
        }

        if (ReceivedSign!=null)
        {
            ReceivedSign.SetActive(false);
        }
    }

    /// <summary>
    /// Look for the rsActive state: tip in TipUnlockClr, a visible, interactable and enabled button
    /// with a white tint, and a hidden claimed sign.
    /// </summary>
    private void UnlockState()
    {
        if (TipTex != null)
        {
            TipTex.color = TipUnlockClr;
        }

        if (ReceivingBtn != null)
        {
            ReceivingBtn.gameObject.SetActive(true);
            ReceivingBtn.interactable = true;
            ReceivingBtn.image.color = Color.white;
            ReceivingBtn.enabled = true;
        }

        if (ReceivingBtnText != null)
        {
            ReceivingBtnText.color = Color.white;
        }

        if (ReceivedSign != null)
        {
            ReceivedSign.SetActive(false);
        }
    }

    
    /// <summary>
    /// Look for rsFinished and for the moment after a claim: the button object is hidden and the
    /// claimed sign is shown, while the button's tint and enabled flag are still reset to white and
    /// true.
    /// </summary>
    private void ReceivedState()
    {
        if (TipTex != null)
        {
            TipTex.color = TipUnlockClr;
        }

        if (ReceivingBtn != null)
        {
            ReceivingBtn.gameObject.SetActive(false);
            ReceivingBtn.image.color = Color.white;
            ReceivingBtn.enabled = true;
        }

        if (ReceivingBtnText != null)
        {
            ReceivingBtnText.color = Color.white;
        }

        if (ReceivedSign != null)
        {
            ReceivedSign.SetActive(true);
        }
    }

    /// <summary>
    /// _Reward must not be null, because mReward.level is read without a check; the object is
    /// activated first if it is inactive in the hierarchy.
    /// </summary>
    public void InitUnlimitedLevelItem(Transform _Parent,BUReward _Reward)
    {
        if (gameObject.activeInHierarchy==false)
        {
            gameObject.SetActive(true);
        }

        mReward = _Reward;
        UnlimitedFloor = mReward.level;

        // SetParent keeps the world transform by default, so rotation, position and scale are
        // reset to local identity afterwards.
        transform.SetParent(_Parent);
        transform.localEulerAngles = Vector3.zero;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;

        if (TipTex!=null)
        {
            TipTex.text = string.Format("完成{0}层可获得奖励", mReward.level);
        }

        InitRewardItem(_Reward);

        // Offers BBase.MY a new entry for this floor in rsSleep, then reads back whatever state
        // BBase.MY reports for the floor and applies the matching look.
        UnlimitedRewardData tmpData = new UnlimitedRewardData();
        tmpData.Floor = UnlimitedFloor;
        tmpData.State = UnlimitedRewardState.rsSleep;
        if (BBase.MY!=null)
        {
            BBase.MY.AddUnlimitedReward(tmpData);
            UnlimitedRewardState tmpRewardState = BBase.MY.GetUnlimitedRewardState(UnlimitedFloor);
            // A look is applied only when a button was found; a state other than the three checked
            // leaves the row as the prefab set it.
            if (ReceivingBtn!=null)
            {
                if (tmpRewardState == UnlimitedRewardState.rsSleep)
                {
                    LockState();
                }
                if (tmpRewardState == UnlimitedRewardState.rsActive)
                {
                    UnlockState();
                }
                if (tmpRewardState == UnlimitedRewardState.rsFinished)
                {
                    ReceivedState();
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the icons: it destroys those from an earlier call, then instantiates one
    /// Mod_RewardItemPrefab per non-null parsed item and passes it ContentTf, the item ID and the
    /// count.
    /// </summary>
    private void InitRewardItem(BUReward _Reward)
    {
        if (_Reward==null)
        {
            return;
        }

        if (mRewardList==null)
        {
            mRewardList = new List<BUIComRewardItem>();
        }
        else
        {
            if (mRewardList.Count>0)
            {
                foreach (var item in mRewardList)
                {
                    if (item == null)
                    {
                        continue;
                    }
                    // Destroy takes effect at the end of the frame, but the list is cleared at
                    // once so that it holds only the new icons.
                    Object.Destroy(item.gameObject);
                }
                mRewardList.Clear();
            }
        }

        if (ContentTf==null&& Mod_RewardItemPrefab == null)
        {
            return;
        }

        BDItemGroup tmpItemGroup = BDItemGroup.CreateFromStr(_Reward.reward, ';');
        if (tmpItemGroup==null)
        {
            return;
        }
        foreach (var item in tmpItemGroup.AsArry)
        {
            if (item == null)
            {
                continue;
            }
            BUIComRewardItem tmpItem =  Instantiate(Mod_RewardItemPrefab);
            if (tmpItem != null)
            {
                tmpItem.InitItem(ContentTf, item.ID, item.Count);
                mRewardList.Add(tmpItem);
            }
        }
    }
}
