/*
 * Shows the current role's selected fighter in a plane-selection window. Awake instantiates a
 * plane shower from the prefab, parks it far below the scene and registers OnPlaneShowChanged. On
 * each enable, the shower reads the current role's planes and shows itself in the icon view once
 * the read completes; the name, description and three stat fill bars are then redrawn. Picking a
 * plane in the shower makes its owner the role's current fighter and redraws. The window owns the
 * shower instance and destroys it in OnDestroy.
 */
using DG.Tweening;

using NL.U3D.UI.WindowFram;

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using NL;
using NL.Message;
using UnityEngine.UI;

public class DTPlaneList : DeskTop
{
    [Header("选择装备窗口配置：")]
    public BUI_PlaneShower Mod_PlaneShower = null;
    /// <summary>
    /// Runtime copy of Mod_PlaneShower created in Load; stays null when no prefab is assigned, and
    /// every use checks for that.
    /// </summary>
    protected BUI_PlaneShower mPlaneShower = null;

    public BUIRockText mUIPlaneName = null;

    public BUIRockText mUIPlaneDesc = null;

    public BUIComPlaneICONView PlaneICONView;

    public List<Sprite> planeIcon = null;

    public Image apFill;
    public Image hpFill;
    public Image rageFill;

    [Header("音效")]
    public ICSoundEFF Mod_SF_Normal = null;                        //正常点击，刷新，按钮
    public ICSoundEFF Mod_SF_Return = null;                        //返回按钮点击音效
    public ICSoundEFF Mod_SE_Change = null;                        //切换音效



    //更换装备页
    public void PlaySelectSE()
    {
        if (Mod_SE_Change != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Change);
        }
    }

    private string[] planeDes = new string[] { "这是一架灵活的飞机，各种能力比较平均，能适应各种类型的战斗" , "火力强大，但是范围和灵活性较差，需要比较高的技术才能控制好" };



    #region 系统函数
    private void Awake()
    {
        Load();
    }
    private void OnEnable()
    {
        // Read only starts the shower's read; UpdatePlaneInfo runs straight after it with whatever
        // fighter is current.
        Read();
        UpdatePlaneInfo();

        ICMusicPlayer.PlayMainMenuMusic();
    }
    private void OnDisable()
    {
    }
    private void OnDestroy()
    {
        if (null != mPlaneShower)
        {
            // The copy was made with Instantiate, so it is destroyed explicitly together with this
            // window.
            Destroy(mPlaneShower.gameObject);
            mPlaneShower = null;
        }
    }

    void Start()
    {
        // Start hands the shower to the icon view, and Read's completion callback does the same
        // again after data arrives.
        if (PlaneICONView != null)
            PlaneICONView.Show(mPlaneShower);
    }

    #endregion


    #region 功能函数

    void Load()
    {

        if (null != Mod_PlaneShower)
        {
            mPlaneShower = Instantiate(Mod_PlaneShower);
            mPlaneShower.name = "[PLANESHOWER_PlaneList]";
            mPlaneShower.transform.position = Vector3.down * 9999f;//! 先丢到几个坐标之外...
            mPlaneShower.TwowayUsed = false;
            mPlaneShower.SetCallBack(OnPlaneShowChanged);
        }
    }

    void Read()
    {

        // Skipped when there is no shower or no current role; the lambda is passed to the shower,
        // which decides when to call it.
        if (null != mPlaneShower && null != BBase.MY.NowMyRole)
        {
            mPlaneShower.Read(BBase.MY.NowMyRole.RoleID, () =>
            {
                if (PlaneICONView != null)
                    PlaneICONView.Show(mPlaneShower);
            });
        }
    }


    void Update()
    {

    }

    void InitPlaneBts()
    {
    }

    void OnPlaneShowChanged(int _index, BUHero _hero)
    {
        if (_hero != null)
        {
            BBase.MY.NowMyRole.NowFighter = _hero.Owner;
        }

        UpdatePlaneInfo();
    }


    /// <summary>
    /// 打开飞机强化页面
    /// </summary>
    public void OpenDTPlaneEnhan()
    {
        if (Mod_SF_Normal != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SF_Normal);
        }
        BBase.MY.Save();
        // Saves and starts the close animation but opens no other window itself, unlike
        // OpenDTMain.
        PlayCloseAnimation();
    }

    /// <summary>
    /// 打开主菜单页面
    /// </summary>
    public void OpenDTMain()
    {
        if (Mod_SF_Return != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SF_Return);
        }
        BBase.MY.Save();
        PlayCloseAnimation();
        DTRoot.OPEN(EDTWindowType.EDT_MS_Main);
    }

    void UpdatePlaneInfo()
    {
        //!<基本判断
        var _fighter = BBase.MY.NowMyRole.NowFighter;
        if (_fighter == null)
        {
            return;
        }
        /** 名称 **/
        if (mUIPlaneName != null)
        {
            if (_fighter.PFighterInfo != null)
            {
                // Name and level share one label, as in "name / 5".
                string name = string.Format("{0} / {1}", _fighter.PFighterInfo.name, _fighter.GetPlaneLevel());
                mUIPlaneName.Text = name;
            }
            else
            {
                mUIPlaneName.Text = "???";
            }
        }

        /** 说明 **/
        if (mUIPlaneDesc != null)
        {
            if (_fighter.PFighterInfo != null)
            {
                mUIPlaneDesc.Text = _fighter.PFighterInfo.desc;
            }
            else
            {
                mUIPlaneDesc.Text = "..........";
            }
        }

        if (apFill != null)
        {
            // Each bar fills to level / 15; multiplying by 1f forces float division, so LV_ATT 6
            // gives 0.4 instead of integer 0.
            apFill.fillAmount = _fighter.LV_ATT * 1f / 15;
        }
        if (hpFill != null)
        {
            hpFill.fillAmount = _fighter.LV_HP * 1f / 15;
        }
        if (rageFill != null)
        {
            rageFill.fillAmount = _fighter.LV_CRT * 1f / 15;
        }
    }
    #endregion

}
