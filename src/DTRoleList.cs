/*
 * Runs a role-selection window that pages through role portraits and shows level stats, skills and
 * enhance or unlock buttons for the role at the shown index. imageIndex and curRoleId are
 * zero-based while role IDs are one-based, so lookups use index + 1. The scroll handlers slide the
 * old portrait out and the new one in with DOTween and lock scrolling until the roll-out tween
 * completes. OnEnhance spends bag item 100 to raise the shown owned role one level. OpenDTMain
 * makes the role at curRoleId current before returning to the main window.
 */
using DG.Tweening;

using NL.U3D.UI.WindowFram;

using System;

using System.Collections.Generic;

using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class DTRoleList : DeskTop
{

    #region 变量

    [Header("选择角色窗口配置：")]
    public Text roleLevelName = null;
    public Color32 colorNormal_Green;
    public Color32 colorLocked_Red;
    public BUIMapLevelStar rank;
    public Text curLv = null;
    public Text nextLv = null;
    public Text[] debrisCount;//碎片数量

    public Text curAttackPoint = null;
    public Text curHealthPoint = null;
    public Text curWingmanPoint = null;

    public Text nextAttackPoints = null;
    public Text nextHealthPoints = null;
    public Text nextWingmanPoints = null;

    public UIRoleSkill activeSkill;
    public UIRoleSkill passiveSkill;

    public Button enhance = null;
    public UIItem costEnhance = null;

    public Button unLock = null;

    public GameObject nexAttr;

    //!<角色图像List
    [SerializeField]
    public List<Image> roleImages;

    [Header("音效")]
    public ICSoundEFF Mod_SE_Normal = null;                        //正常点击，刷新，按钮
    public ICSoundEFF Mod_SE_Return = null;                        //返回按钮点击音效
    public ICSoundEFF Mod_SE_Change = null;                        //切换音效
    public ICSoundEFF Mod_SE_Enhance = null;

    //角色图像切换位置

    float[] switchPosX = new float[] { -1000.0f, 0, 1000.0f };
    //!<图像切换速度
    public float slipRate = 0.3f;

    private string[] activeSkillName = new string[] { "逆转一击", "空中王牌", "金属狂潮" };
    private string[] passiveSkillName = new string[] { "枪手之魂", "指挥得当", "控制潜能" };

    private string[] activeSkillDescribe = new string[] { "屏幕内所有敌人子弹变成金币", "立刻张开一个护盾使你免受敌人的攻击", "召唤大量载弹无人机对敌人进行猛烈撞击" };
    private string[] passiveSkillDescribe = new string[] { "上阵增加10%攻击力", "全体本势力战机装甲永久提升30%", "上阵增加20%能量值上限" };

    //!<当前角色编号
    int curRoleId = 0;
    //!<图像下标
    int imageIndex = 0;
    //!<数据
    DriverData data;
    //!<是否锁滚轮
    private bool isLockScrollBt = false;
    //!<更新全局数据
    public Action UpdateData;


    #endregion







    #region 函数
    public override void OpenWindow()
    {
        base.OpenWindow();
    }

    public override float CloseWindow()
    {
        return base.CloseWindow();
    }

    public void InitData(DriverData _data)
    {
        
        // A null argument leaves the previously stored data in place.
        if(_data != null)
        {
            data = _data;
        }
    }
    #endregion




    void Awake()
    {
    }

    void OnEnable()
    {
        // When the current role differs from the shown portrait, the old one is snapped left and
        // the new one to centre without tweens. For example, role ID 3 gives curRoleId 2; with
        // imageIndex 0, portrait 0 goes to -1000 and portrait 2 to 0. The snapped-out portrait
        // stays active.
        curRoleId = BBase.MY.NowMyRole.RoleID - 1;
        if (curRoleId != imageIndex)
        {
            ImageRollOut(imageIndex, switchPosX[0], false);
            imageIndex = curRoleId;

            ImageRollIn(imageIndex, switchPosX[2], false);
        }
        UpdateRoleInfo();

        ICMusicPlayer.PlayMainMenuMusic();
    }





    #region 读取数据
    void UpdateRoleInfo()
    {
        BHRole roleInfo;
        BHRoleLevel nowLevelDefine;
        BHRoleLevel nextLevelDefine;
        BMyRole myRole = BBase.MY.GetMyRole(imageIndex + 1);


        // A null role is treated as locked, so stats come from hangar levels 1 and 2 of that role
        // ID.
        if (myRole == null)
        {
            roleInfo = BBase.HANGAR.mRoles[imageIndex + 1];
            nowLevelDefine = BBase.HANGAR.GetRoleLeve(imageIndex + 1, 1);
            nextLevelDefine = BBase.HANGAR.GetRoleLeve(imageIndex + 1, 2);
        }
        else
        {
            // Only an owned role updates curRoleId, so paging onto a locked role leaves curRoleId
            // on the last owned one.
            curRoleId = imageIndex;
            roleInfo = myRole.RoleInfo;
            
            nowLevelDefine = BBase.HANGAR.GetRoleLeve(myRole.RoleID, myRole.RoleLevel);
            nextLevelDefine = BBase.HANGAR.GetRoleLeve(myRole.RoleID, myRole.RoleLevel + 1);
        }
        if (nowLevelDefine == null)
        {
            Debug.LogError(nowLevelDefine);
            return;
        }

        curLv.text = nowLevelDefine.level.ToString();
        // Attack and health values are displayed multiplied by 100.
        curAttackPoint.text = (100 * nowLevelDefine.att).ToString();
        curHealthPoint.text = (100 * nowLevelDefine.hp).ToString();


        // Without a next level the next-stats panel is hidden, and for an owned role the enhance,
        // cost and unlock widgets are hidden too.
        if (nextLevelDefine == null)
        {
            nexAttr.SetActive(false);
        }
        else
        {
            nextLv.text = nextLevelDefine.level.ToString();
            nextAttackPoints.text = (100 * nextLevelDefine.att).ToString();
            nextHealthPoints.text = (100 * nextLevelDefine.hp).ToString();
            nexAttr.SetActive(true);
        }

        string name;
        if (myRole == null)
        {
            name = "未解锁";
            roleLevelName.color = colorLocked_Red;
            rank.gameObject.SetActive(false);
        }
        else
        {
            if (nowLevelDefine == null)
            {
                Debug.LogError(nowLevelDefine);
            }
            roleLevelName.color = colorNormal_Green;
            name = string.Format("LV:{0}", nowLevelDefine.level);
            rank.gameObject.SetActive(true);
            rank.SetStarCount(nowLevelDefine.star);
        }
        roleLevelName.text = string.Format("{0}  {1}", name, roleInfo.name); ;


        if (myRole == null)
        {
            enhance.gameObject.SetActive(false);
            costEnhance.gameObject.SetActive(false);
            unLock.gameObject.SetActive(true);
        }
        else
        {
            if (nextLevelDefine == null)
            {
                enhance.gameObject.SetActive(false);
                costEnhance.gameObject.SetActive(false);
                unLock.gameObject.SetActive(false);
            }
            else
            {
                enhance.gameObject.SetActive(true);
                costEnhance.gameObject.SetActive(true);
                // The cost is the item-1 count in the owned role's ';'-separated LevelInfo.spend;
                // OnEnhance parses this text back.
                costEnhance.text.text = BDItemGroup.CreateFromStr(myRole.LevelInfo.spend, ';').GetItemCount(1).ToString();
                unLock.gameObject.SetActive(false);
            }

        }


        // The skill name and description arrays hold three entries each, so imageIndex is expected
        // to stay between 0 and 2 here.
        activeSkill.skillIcon.sprite = ResourceManager.Instance.activeSkillIconList[imageIndex];
        activeSkill.skillName.text = activeSkillName[imageIndex].ToString();
        activeSkill.skillDescribe.text = activeSkillDescribe[imageIndex].ToString();
        passiveSkill.skillIcon.sprite = ResourceManager.Instance.passiveSkillIconList[imageIndex];
        passiveSkill.skillName.text = passiveSkillName[imageIndex].ToString();
        passiveSkill.skillDescribe.text = passiveSkillDescribe[imageIndex].ToString();
    }


    /// <summary>
    /// Out-of-range indices are ignored. With _isLerp the portrait is placed at _fromX, activated
    /// and tweened to centre over slipRate seconds; otherwise it is snapped to centre.
    /// </summary>
    void ImageRollIn(int _imageIndex, float _fromX, bool _isLerp = true)
    {
        if (roleImages == null)
        {
            return;
        }
        if (_imageIndex >= roleImages.Count || _imageIndex < 0)
        {
            return;
        }

        var rectY = roleImages[_imageIndex].rectTransform.anchoredPosition;

        if (_isLerp)
        {
            roleImages[_imageIndex].rectTransform.anchoredPosition = new Vector2(_fromX, rectY.y);
            roleImages[_imageIndex].gameObject.SetActive(true);
            roleImages[_imageIndex].rectTransform.DOLocalMoveX(switchPosX[1], slipRate);
        }
        else
        {
            roleImages[_imageIndex].rectTransform.anchoredPosition = new Vector2(switchPosX[1], rectY.y);
            roleImages[_imageIndex].gameObject.SetActive(true);
        }


    }


    /// <summary>
    /// With _isLerp the portrait tweens to _toX, then is deactivated and scrolling is unlocked.
    /// Without it, the portrait only moves, stays active and the lock is untouched.
    /// </summary>
    void ImageRollOut(int _imageIndex, float _toX, bool _isLerp = true)
    {
        if (roleImages == null)
        {
            return;
        }
        if (_imageIndex >= roleImages.Count || _imageIndex < 0)
        {
            return;
        }

        if (_isLerp)
        {
            int _tempIndex = _imageIndex;
            roleImages[_imageIndex].rectTransform.DOLocalMoveX(_toX, slipRate).OnComplete(() =>
            {
                roleImages[_tempIndex].gameObject.SetActive(false);
                isLockScrollBt = false;
            });
        }
        else
        {
            var rectTran = roleImages[_imageIndex].rectTransform;
            var rectY = rectTran.anchoredPosition;
            roleImages[_imageIndex].rectTransform.anchoredPosition = new Vector2(_toX, rectY.y);
        }
    }
    #endregion





    #region 按钮事件

    public void OnScrollLeft()
    {
        if (isLockScrollBt)
        {
            return;
        }

        // The lock blocks further scrolls until the roll-out tween's completion clears it.
        isLockScrollBt = true;

        if (Mod_SE_Change != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Change);
        }

        if (roleImages != null)
        {
            ImageRollOut(imageIndex, switchPosX[0]);
            // Advances with wraparound: with three portraits, index 2 moves to 0, and the new
            // portrait enters from the right.
            imageIndex += 1;
            if (imageIndex > roleImages.Count - 1)
            {
                imageIndex = 0;
            }
            ImageRollIn(imageIndex, switchPosX[2]);
            UpdateRoleInfo();
        }


    }
    public void OnScrollRight()
    {
        if (isLockScrollBt)
        {
            return;
        }

        isLockScrollBt = true;

        if (Mod_SE_Change != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Change);
        }

        if (roleImages != null)
        {
            ImageRollOut(imageIndex, switchPosX[2]);
            // Steps back with wraparound: index 0 moves to Count - 1, and the new portrait enters
            // from the left.
            imageIndex -= 1;
            if (imageIndex < 0)
            {
                imageIndex = roleImages.Count - 1;
            }
            ImageRollIn(imageIndex, switchPosX[0]);
            UpdateRoleInfo();
        }

    }

    public void OnEnhance()
    {
        if (Mod_SE_Normal != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Normal);
        }

        // The cost text comes from UpdateRoleInfo; returns after the click sound when bag item 100
        // holds less.
        if (BBase.MY.GetItemCount(100) < int.Parse(costEnhance.text.text))
        {
            return;
        }

        // curRoleId matches imageIndex only when the shown role is owned, so a locked portrait
        // acts on the last owned role.
        var my = BBase.MY.GetMyRole(curRoleId + 1);
        if (my == null)
        {
            return;
        }

        var uplv = BBase.HANGAR.GetRoleLeve(my.RoleID, my.RoleLevel + 1);
        if (uplv != null)
        {
            // The currency is deducted only when the role is owned and has a next level.
            BBase.MY.MyBag[100].Count -= int.Parse(costEnhance.text.text);
            my.RoleLevel++;

        }
        // The save and redraw run even when no next level exists and nothing changed.
        BBase.MY.Save();

        UpdateRoleInfo();

        if (Mod_SE_Enhance != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Enhance).PlayDelayed(0.4f);
        }
    }
    #endregion



    /// <summary>
    /// 打开主界面窗口
    /// </summary>
    public void OpenDTMain()
    {
        // The chosen role is the last owned one displayed, not necessarily the portrait on screen.
        BBase.MY.NowMyRole = BBase.MY.GetMyRole(curRoleId + 1);
        if (Mod_SE_Return != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Return);
        }
        BBase.MY.Save();
        PlayCloseAnimation();
        DTRoot.OPEN(EDTWindowType.EDT_MS_Main);
    }


}
