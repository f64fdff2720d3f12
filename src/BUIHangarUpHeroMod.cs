/*
 * Drives the role upgrade panel. On an hmtUpPlaneShow message carrying a role definition and an
 * optional owned record, it sets the chip icon, whose sprites are cached per role id. It then
 * shows the chip count against the requirement, coloured by whether the bag holds enough.
 * Depending on ownership it shows either the enhance button with its gold cost or the unlock
 * button with its energy cost, then passes the same pair to the attribute component found in
 * InitBaseMoudle. Button handlers play a sound and send click messages up to the parent window.
 * Close hands the window's OnHeroModClose to CloseMod, so the parent window must be a
 * BUIHangarWindow.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine.UI;
using NL.U3D.UI.WindowFram;
using UnityEngine.Events;
using NL.Core.HotUpdate;

public class BUIHangarUpHeroMod : BUIHangarBaseUPMod
{
    public Image RoleIconImg;

    public Color RoleChipEnoughClr;

    public Color RoleChipLackClr;

    public Text RoleChipInfoTex;

    public Button CloseBtn;

    public Button EnhanceBtn;

    public Text EnhanceCostTex;

    public Button UnlockBtn;

    public Text UnlockCostTex;

    public ICSoundEFF Mod_SE_NormalBt;

    public ICSoundEFF Mod_SE_ReturnBt;

    /// <summary>
    /// Maps role id to chip sprite; it is created on the first show and keeps a loaded icon so the
    /// same role is not loaded again.
    /// </summary>
    private Dictionary<int, Sprite> mRoleChipDic;

    /// <summary>
    /// Set once in InitBaseMoudle; if the prefab has no such component it stays null and the
    /// attribute texts are not updated.
    /// </summary>
    private BUIHangarUpHeroAttriCom mUpHeroAttriCom;

    protected override void Awake()
    {
        base.Awake();
    }

    public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);
        mUpHeroAttriCom = GetComponentWithType<BUIHangarUpHeroAttriCom>();
    }

    /// <summary>
    /// Every component message, including the enhance and unlock button clicks, is relayed
    /// unchanged to the parent window after base handling.
    /// </summary>
    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
        if (m_ParentWindow != null)
        {
            m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
        }
    }

    public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        // Only hmtUpPlaneShow is handled here; the base call after the switch runs for every
        // message type.
        switch ((UIHangarData.HangarMsgType)_HParam)
        {
            case UIHangarData.HangarMsgType.hmtUpPlaneShow:
                UpPlaneShowMsg(_Data);
                break;
            default:
                break;
        }
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
    }

    public void OnClickEnhance()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
        if (m_ParentWindow != null)
        {
            m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)UIHangarData.HangarMsgType.hmtUpHeroEnhanceClick, 0, null);
        }
    }

    public void OnClickUnlock()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
        if (m_ParentWindow != null)
        {
            m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)UIHangarData.HangarMsgType.hmtUpHeroUnlockClick, 0, null);
        }
    }

    public void OnClickClose()
    {
        if (Mod_SE_ReturnBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_ReturnBt);
        }
        if (m_ParentWindow != null)
        {
            // The cast throws InvalidCastException if the parent window is not a BUIHangarWindow.
            CloseMod(((BUIHangarWindow)m_ParentWindow).OnHeroModClose);
        }
    }

    private void UpPlaneShowMsg(object[] _Data)
    {
        if (_Data != null)
        {
            // Index 0 is the role definition and index 1 the owned record, or null when the role
            // is not owned; the array needs at least two elements.
            BHRole tmpRole = _Data[0] as BHRole;
            BMyRole tmpMyRole = _Data[1] as BMyRole;
            if (mRoleChipDic == null)
            {
                mRoleChipDic = new Dictionary<int, Sprite>();
            }
            if (tmpRole != null)
            {
                if (RoleIconImg != null)
                {
                    // A cached sprite is applied at once, with no load.
                    if (mRoleChipDic.ContainsKey(tmpRole.id))
                    {
                        RoleIconImg.sprite = mRoleChipDic[tmpRole.id];
                    }
                    else
                    {
                        // The key check is repeated in the callback, so a second result for the
                        // same id cannot make Add throw on a duplicate key; a null sprite changes
                        // neither the image nor the cache.
                        BResourcesManager.GetCloneRes("Icon", "RoleChip_" + tmpRole.id, delegate (BResourcesData _ResData)
                        {
                            Sprite tmpSprite = _ResData.GetRes<Sprite>();
                            if (tmpSprite != null)
                            {
                                RoleIconImg.sprite = tmpSprite;
                                if (!mRoleChipDic.ContainsKey(tmpRole.id))
                                {
                                    mRoleChipDic.Add(tmpRole.id, tmpSprite);
                                }
                            }
                        });
                    }
                }
                if (tmpMyRole != null)
                {
                    // The chip item id is witRoleChipStart plus the role id, e.g. role 3 uses
                    // witRoleChipStart + 3. Despite its name, the count is the requirement read
                    // from the current level's ';'-separated spend string, not what the bag holds.
                    int tmpHaveChipCount = BDItemGroup.CreateFromStr(tmpMyRole.LevelInfo.spend, ';').GetItemCount((int)UIHangarEnterData.PublicItemType.witRoleChipStart + tmpRole.id);
                    if (RoleChipInfoTex != null)
                    {
                        // The colour shows whether the bag covers the requirement, and the text
                        // below shows bag count / required count.
                        if (BBase.MY.MyBag.IsEnough((int)UIHangarEnterData.PublicItemType.witRoleChipStart + tmpRole.id, tmpHaveChipCount))
                        {
                            RoleChipInfoTex.color = RoleChipEnoughClr;
                        }
                        else
                        {
                            RoleChipInfoTex.color = RoleChipLackClr;
                        }
                        RoleChipInfoTex.text = string.Format("{0}碎片 ： {1} / {2}", tmpRole.name, BBase.MY.MyBag.GetItemCount((int)UIHangarEnterData.PublicItemType.witRoleChipStart + tmpRole.id), tmpHaveChipCount);
                    }
                    // An owned role cannot be unlocked again, so the unlock button is hidden and
                    // its cost cleared, while enhance is shown with the gold amount from the same
                    // spend string.
                    if (UnlockBtn != null)
                    {
                        UnlockBtn.gameObject.SetActive(false);
                    }
                    if (UnlockCostTex != null)
                    {
                        UnlockCostTex.text = string.Format(string.Empty);
                    }
                    if (EnhanceBtn != null)
                    {
                        EnhanceBtn.gameObject.SetActive(true);
                    }
                    if (EnhanceCostTex != null)
                    {
                        EnhanceCostTex.text = string.Format("{0}", BDItemGroup.CreateFromStr(tmpMyRole.LevelInfo.spend, ';').GetItemCount((int)UIHangarEnterData.PublicItemType.witGold));
                    }
                }
                else
                {
                    // For an unowned role, the chip requirement comes from the role's own spend
                    // string instead of a level row.
                    int tmpHaveChipCount = BDItemGroup.CreateFromStr(tmpRole.spend, ';').GetItemCount((int)UIHangarEnterData.PublicItemType.witRoleChipStart + tmpRole.id);
                    if (RoleChipInfoTex != null)
                    {
                        if (BBase.MY.MyBag.IsEnough((int)UIHangarEnterData.PublicItemType.witRoleChipStart + tmpRole.id, tmpHaveChipCount))
                        {
                            RoleChipInfoTex.color = RoleChipEnoughClr;
                        }
                        else
                        {
                            RoleChipInfoTex.color = RoleChipLackClr;
                        }
                        RoleChipInfoTex.text = string.Format("{0}碎片 ： {1} / {2}", tmpRole.name, BBase.MY.MyBag.GetItemCount((int)UIHangarEnterData.PublicItemType.witRoleChipStart + tmpRole.id), tmpHaveChipCount);
                    }
                    if (UnlockBtn != null)
                    {
                        // The unlock button appears only when unlocktype is 0; any other value
                        // hides it even though its cost is still filled.
                        UnlockBtn.gameObject.SetActive(tmpRole.unlocktype == 0);
                    }
                    if (UnlockCostTex != null)
                    {
                        // The unlock cost shown is the energy item count in the role's spend
                        // string.
                        UnlockCostTex.text = string.Format("{0}", BDItemGroup.CreateFromStr(tmpRole.spend, ';').GetItemCount((int)UIHangarEnterData.PublicItemType.witEnergy));
                    }
                    if (EnhanceBtn != null)
                    {
                        EnhanceBtn.gameObject.SetActive(false);
                    }
                    if (EnhanceCostTex != null)
                    {
                        EnhanceCostTex.text = string.Format(string.Empty);
                    }
                }
                // Order matters: the attribute component reads index 0 as the role and index 1 as
                // the owned record, and _HParam 1 is the only value it handles.
                List<object> tmpDataList = new List<object>();
                tmpDataList.Add(tmpRole);
                tmpDataList.Add(tmpMyRole);
                if (mUpHeroAttriCom != null)
                {
                    mUpHeroAttriCom.CallComponentDo(string.Empty, 1, 0, tmpDataList.ToArray());
                }
            }
        }
    }
}
