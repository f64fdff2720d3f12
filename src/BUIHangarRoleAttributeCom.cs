/*
 * Fills one role attribute panel from the four-part data of an hmtUpPlaneShow message. It sets the
 * role icon, the owned versus needed item counts, the attack and HP bonus texts and bars, and the
 * enhance button. An owned role shows its current level against the top level and may show the
 * enhance button. A role not yet owned shows its first level and hides the button. Clicking
 * enhance sends hmtReqEnhanceRole up to the parent module.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BUIHangarRoleAttributeCom : BUIBaseComponent
{
    //角色图标
    public Image IconImg;
    //物品数量
    public Text ItemCountTx;
    //战机升级属性进度条
    public BUIComFillImage AttackAddFill;
    //战机升级属性进度条
    public BUIComFillImage HpAddFill;
    //角色属性增加的文本（以百分比形式表现 ）
    public Text AttackAddTx;
    //角色属性增加的文本（以百分比形式表现  ）
    public Text HpAddTx;

    public Button EnhanceBtn;

    public ICSoundEFF Mod_SE_NormalBt;

    #region BUIBaseComponent
    //初始化
    public override void OnInit(BUIBaseModule _ParentModule, object[] _Data)
    {
        base.OnInit(_ParentModule, _Data);
    }

    //调用组件方法
    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);

        // Base handling runs before the local message switch.
        DealWithMsg(_Msg, _HParam, _LParam, _Data);
    }
 
    //处理信息
    void DealWithMsg(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        UIHangarData.HangarMsgType MsgType = (UIHangarData.HangarMsgType)_HParam;
        switch (MsgType)
        {
            case UIHangarData.HangarMsgType.hmtUpPlaneShow:
                UpPlaneShowMsg(_Data);
                break;
        }
    }

    //战机外观展示信息
    void UpPlaneShowMsg(object[] _Data)
    {
        if (_Data == null)
        {
            return;
        }
        BHRole mRole = _Data[0] as BHRole;
        BMyRole mMyRole = _Data[1] as BMyRole;
        BHFighter mFighter = _Data[2] as BHFighter;
        BMyFighter mMyFighter = _Data[3] as BMyFighter;


        //加载角色图标
        if (IconImg != null && mRole != null)
        {
            // The icon comes from the item info whose id is 106 plus the role id. The sprite is
            // set later, in the load callback, and only if the load returned data.
            BDItemInfo mItemInfo = BBase.DEPOT.GetItemInfoById( 106 + mRole.id);
            if (mItemInfo != null)
            {
                BResourcesManager.GetCloneRes("Icon", mItemInfo.res, (_ResData) =>
                    {
                        if (_ResData != null)
                        {
                            IconImg.sprite = _ResData.GetRes<Sprite>();
                        }
                    });
            }
        }

        if (mMyRole != null)
        {
            // The last entry in the role's level table is taken as the top level, used both for
            // the button check and for scaling the bars.
            KeyValuePair<int, BHRoleLevel> mMaxLevel = mMyRole.RoleInfo.Levels.Last();
            BHRoleLevel mMaxLvelInfo = mMaxLevel.Value;

            // The needed count comes from the current level's spend string and the owned count
            // from the bag, both for item id 106 plus the role id.
            BDItemGroup mNeed = BDItemGroup.CreateFromStr(mMyRole.LevelInfo.spend);
            int mNeedCount = mNeed.GetItemCount(106 + mMyRole.RoleID);
            int mHaveCount = BBase.MY.MyBag.GetItemCount(106 + mMyRole.RoleID);//碎片总数
            //碎片数量
            if (ItemCountTx != null)
            {
                ItemCountTx.gameObject.SetActive(true);
                // Prints the owned count before the needed count, so holding 12 while needing 30
                // reads "12 / 30".
                ItemCountTx.text = string.Format("{0} / {1}", mHaveCount, mNeedCount);
            }

            if (mMaxLvelInfo != null)
            {
                //升级按钮
                if (EnhanceBtn != null)
                {
                    // Shown while the role is below the top level, hidden once it reaches it.
                    EnhanceBtn.gameObject.SetActive(mMyRole.RoleLevel != mMaxLvelInfo.level);
                }
                //加成属性
                if (AttackAddTx != null)
                {
                    // Bonuses are fractions shown as a percent; for example, att 0.25 becomes 25%.
                    AttackAddTx.text = string.Format("{0}%", mMyRole.LevelInfo.att * 100);
                }
                //加成属性
                if (HpAddTx != null)
                {
                    HpAddTx.text = string.Format("{0}%", mMyRole.LevelInfo.hp * 100);
                }
                //加成属性
                if (AttackAddFill != null)
                {
                    // Each bar shows the current bonus over the top bonus; for example, 0.25
                    // against 0.5 fills it halfway.
                    AttackAddFill.SetFillAmount(mMyRole.LevelInfo.att / mMaxLvelInfo.att);
                }
                if (HpAddFill != null)
                {
                    HpAddFill.SetFillAmount(mMyRole.LevelInfo.hp / mMaxLvelInfo.hp);
                }
            }
        }
        else
        {
            //升级按钮
            if (EnhanceBtn != null)
            {
                // There is nothing to enhance before the role is owned.
                EnhanceBtn.gameObject.SetActive(false);
            }

            if (mRole != null)
            {
                // The first entry of the level table stands for the starting level, and the last
                // for the top level.
                KeyValuePair<int, BHRoleLevel> mMinLevel = mRole.Levels.First();
                BHRoleLevel mMinLvelInfo = mMinLevel.Value;

                KeyValuePair<int, BHRoleLevel> mMaxLevel = mRole.Levels.Last();
                BHRoleLevel mMaxLvelInfo = mMaxLevel.Value;

                //碎片数量
                if (ItemCountTx != null) { ItemCountTx.gameObject.SetActive(true); ItemCountTx.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount(106 + mRole.id), BDItemGroup.CreateFromStr(mRole.spend).GetItemCount(106 + mRole.id)); }
                //加成属性
                if (AttackAddTx != null)
                {
                    // These texts use the starting level's bonuses, because no current level
                    // exists yet.
                    AttackAddTx.text = string.Format("{0}%", mMinLvelInfo.att * 100);
                }
                //加成属性
                if (HpAddTx != null)
                {
                    HpAddTx.text = string.Format("{0}%", mMinLvelInfo.hp * 100);
                }
                //加成属性
                if (AttackAddFill != null)
                {
                    // The bars compare the starting bonus with the top one, using the same ratio
                    // as for owned roles.
                    AttackAddFill.SetFillAmount(mMinLvelInfo.att / mMaxLvelInfo.att);
                }
                if (HpAddFill != null)
                {
                    HpAddFill.SetFillAmount(mMinLvelInfo.hp / mMaxLvelInfo.hp);
                }
            }
        }
    }

    #endregion

    #region Button Event
    public void OnClickEnhance()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
        //升级角色
        if (m_ParentModule != null)
        {
            // When the parent is a BUIHangarShowRoleModule, its OnComponentCall also forwards this
            // message to the window.
            m_ParentModule.OnComponentCall(this, string.Empty, (int)UIHangarData.HangarMsgType.hmtReqEnhanceRole, 0, null);
        }
    }
    #endregion
}
