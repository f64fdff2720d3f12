/*
 * Shows one role's icon, its lock state and an upgrade-ready marker in the hangar, refreshed by
 * hmtRoleUnlock messages from the parent module. Each message carries a BHRole and a BMyRole. The
 * icon is loaded asynchronously by role id and cached in mRoleIconDic. The marker compares the bag
 * against a cost, taken from the owned role's level spend or, for a locked role, from the role's
 * own spend.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BUIHangarHeroStateCom:BUIBaseComponent
{
    public Image HeroIconImg;
    public Button ShowHeroUpgradeBtn;
    public GameObject HeroLockFlag;
    public GameObject HeroUpgradeFlag;

    public Color IconLockClr;
    public ICSoundEFF Mod_SE_NormalBt;

    /// <summary>
    /// Sprites keyed by role id. The dictionary is created on the first hmtRoleUnlock message, and
    /// later messages reuse a loaded icon without loading it again.
    /// </summary>
    private Dictionary<int,Sprite> mRoleIconDic;
    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// 点击展示角色界面
    /// </summary>
    public void OnClickShowHeroUpgrade()
    {
        // Only the click sound plays here; nothing else is triggered.
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
    }

    /// <summary>
    /// 组件回调
    /// </summary>
    /// <param name="_Msg"></param>
    /// <param name="_HParam"></param>
    /// <param name="_LParam"></param>
    /// <param name="_Data"></param>
    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
        switch ((UIHangarData.HangarMsgType)_HParam)
        {
            case UIHangarData.HangarMsgType.hmtRoleUnlock:
                {
                    if(ShowHeroUpgradeBtn != null)
                    {
                        // The button becomes interactable on every hmtRoleUnlock message, before
                        // _Data is checked.
                        ShowHeroUpgradeBtn.interactable = true;
                    }
                    // Exactly two entries are required: a BHRole first and a BMyRole second. A
                    // null second entry takes the locked branch.
                    if (_Data != null && _Data.Length == 2)
                    {
                        var tmpRole = _Data[0] as BHRole;
                        var tmpMyRole = _Data[1] as BMyRole;
                        if(mRoleIconDic == null)
                        {
                            mRoleIconDic = new Dictionary<int, Sprite>();
                        }
                        if (tmpRole != null)
                        {
                            if (HeroIconImg != null)
                            {
                                if (mRoleIconDic.ContainsKey(tmpRole.id))
                                {
                                    HeroIconImg.sprite = mRoleIconDic[tmpRole.id];
                                }
                                else
                                {
                                    // Loads "RoleIcon_" plus the role id from the Icon group, for
                                    // example RoleIcon_2. The callback sets the sprite and caches
                                    // it. It checks the key again because another load of the same
                                    // id may have finished first.
                                    BResourcesManager.GetCloneRes("Icon", "RoleIcon_" + tmpRole.id, (BResourcesData _ResData) =>
                                    { // 角色图标设置
                                        var tmpSprite = _ResData.GetRes<Sprite>();
                                        if (tmpSprite != null)
                                        {
                                            HeroIconImg.sprite = tmpSprite;
                                            if (!mRoleIconDic.ContainsKey(tmpRole.id))
                                            {
                                                mRoleIconDic.Add(tmpRole.id, tmpSprite);
                                            }
                                        }
                                    });
                                }
                              
                            }

                            // tmpCount is the amount of item 106 + role id needed. For example,
                            // role id 4 looks up item 110 in the spend string, and the marker
                            // shows when MyBag.IsEnough reports enough of that item.
                            int tmpCount = 0;
                            if (tmpMyRole != null)
                            {
                                if (HeroIconImg != null)
                                {
                                    HeroIconImg.color = Color.white;
                                }


                                if (HeroLockFlag != null)
                                {
                                    HeroLockFlag.SetActive(false);
                                }

                                // For an owned role: full-colour icon, no lock flag, and the cost
                                // is read from the current level's spend.
                                tmpCount = BDItemGroup.CreateFromStr(tmpMyRole.LevelInfo.spend).GetItemCount(106 + tmpRole.id);

                                if (HeroUpgradeFlag != null)
                                {
                                    HeroUpgradeFlag.SetActive(BBase.MY.MyBag.IsEnough(106 + tmpRole.id, tmpCount));
                                }
                            }
                            else
                            {
                                // For a locked role: the icon is tinted with IconLockClr, the lock
                                // flag shows, and the cost is read from the role's own spend
                                // string.
                                if (HeroIconImg != null)
                                {
                                    HeroIconImg.color = IconLockClr;
                                }

                                if (HeroLockFlag != null)
                                {
                                    HeroLockFlag.SetActive(true);
                                }

                                tmpCount = BDItemGroup.CreateFromStr(tmpRole.spend).GetItemCount(106 + tmpRole.id);

                                if (HeroUpgradeFlag != null)
                                {
                                    HeroUpgradeFlag.SetActive(BBase.MY.MyBag.IsEnough(106 + tmpRole.id, tmpCount));
                                }
                            }
                        }
                    }
                }
                break;
            default:
                break;
        }
    }
}
