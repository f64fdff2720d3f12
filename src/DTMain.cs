/*
 * Runs the main menu. It clones an off-screen plane display, tracks which plane it shows, and
 * fills the VIP level, role and plane texts and the role sprites for the hero on display. Awake
 * creates the display and registers OnPlaneShowChanged as its change callback; that stores the
 * hero and runs UpdateInfo. The plane description text is given OnDescFinished, which advances the
 * display index. Role sprites load asynchronously and are cached per role ID. Button handlers play
 * a click sound, open a window, and some also play the close animation.
 */
using UnityEngine;
using System;
using System.Collections;
using NL.U3D.UI.WindowFram;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 主界面（副本适配）
/// </summary>
public class DTMain : DeskTop
{
    /// <summary>
    /// Page that OpenWeb shows in the web view, titled with the notice label.
    /// </summary>
    public string WelcomeURL = "http://news.example/welcome.html";
    public BUI_PlaneShower Mod_PlaneShower;
    public Text PlayerVIPTex;
    public Image BKSin;
    public BUIRockText RoleDescTex;
    public BUIRockText PlaneNameTex;
    public BUIRockText PlaneDescTex;
    public Image RoleImage;
    public Image RoleName;
    public GameObject GoNewMark;
    public BUIComPlaneICONView PlaneICONView;

    [Header("主界面窗口配置：")]
    public UIItem player;
    /// <summary>
    /// Runtime clone of Mod_PlaneShower; the serialized field is used only as the template for
    /// Instantiate.
    /// </summary>
    protected BUI_PlaneShower mPlaneShower;

    #region 音效部分

    [Header("音效")]

    public ICSoundEFF Mod_SE_NormalBt;      //正常按钮音效
    public ICSoundEFF Mod_SE_ReturnBt;    //返回按钮音效

    #endregion

    protected override IEnumerator<int> Init()
    {
        InitAllUIModule();
        InitMappingNodeList();
        return base.Init();
    }

    /// <summary>
    /// Sprite caches keyed by role ID. They are created on first use in UpdateInfo, so each role's
    /// image and name load once per window instance.
    /// </summary>
    private Dictionary<int, Sprite> mRoleImageDic;
    private Dictionary<int, Sprite> mRoleNameDic;
    /// <summary>
    /// Index of the plane on display. It is set when the display finishes reading and advanced by
    /// OnDescFinished.
    /// </summary>
    private int m_CurShowingPlaneIndex;
    private BUHero CurShowHero;

    void Awake()
    {
        Load();
        //标记当前活动的
        IsInstanceWin = true;
    }

    /// <summary>
    /// Set to true in Awake and false in CloseWindow. While true, OnEnable skips UpdateInfo; after
    /// a close, the next enable refreshes the info.
    /// </summary>
    bool IsInstanceWin = true;

    public override float CloseWindow()
    {
        IsInstanceWin = false;
        return base.CloseWindow();
    }

    void OnEnable()
    {
        ICMusicPlayer.PlayMainMenuMusic();

        if (!IsInstanceWin)
        {
            UpdateInfo();
        }

        if(GoNewMark!=null)
        {
            // The marker shows when either GetSureReceiveTreasure or GetSureReceiveAchievement
            // returns true.
            GoNewMark.SetActive(BBase.MY.GetSureReceiveTreasure() || BBase.MY.GetSureReceiveAchievement());
        }
    }

    private void Load()
    {
        if (Mod_PlaneShower != null)
        {
            
            // The clone is parked 99999 units along X, away from the menu's own UI, then
            // configured before its first read.
            mPlaneShower = GameObject.Instantiate<BUI_PlaneShower>(Mod_PlaneShower);
            mPlaneShower.name = "[PLANESHOWER_Main]";
            mPlaneShower.transform.position = Vector3.right * 99999;
            mPlaneShower.TwowayUsed = false;
            mPlaneShower.SetCallBack(OnPlaneShowChanged);
            if (mPlaneShower != null)
            {
                // Reads from index 0. The completion callback copies the display's index so
                // OnDescFinished steps from where the display actually is.
                mPlaneShower.Read(0, () =>
                {
                    //启动机身滚动
                    m_CurShowingPlaneIndex = mPlaneShower.Index;
                });
            }
        }
    }

    private void OnPlaneShowChanged(int _index, BUHero _hero)
    {
        // A hero without an owner does not replace the last stored one, but UpdateInfo still runs
        // against that previous hero.
        if (_hero != null && _hero.Owner != null)
        { CurShowHero = _hero; }
        UpdateInfo();
    }

    private void UpdateInfo()
    {
        // Nothing is drawn until a hero with an owner has been stored.
        if (CurShowHero == null) return;

        if (PlayerVIPTex != null)
        {
            PlayerVIPTex.text = string.Format("{0}", BBase.MY.MyVipLevel);
        }
        // The role text needs both owner levels; the sprite lookups below check them as well.
        if (RoleDescTex != null && CurShowHero.Owner != null && CurShowHero.Owner.Owner != null)
        {
            string _content = CurShowHero.Owner.Owner.RoleInfo.desc;
            RoleDescTex.SetTextWithCallCallBack(_content);
        }
        if (PlaneNameTex != null && CurShowHero.Owner != null)
        {
            string _content = CurShowHero.Owner.PFighterInfo.name;
            PlaneNameTex.SetTextWithCallCallBack(_content);
        }

        if (PlaneDescTex != null && CurShowHero.Owner != null)
        {
            string _content = CurShowHero.Owner.PFighterInfo.desc;
            // Only the plane description is given a callback. OnDescFinished is what moves the
            // display to the next plane.
            PlaneDescTex.SetTextWithCallCallBack(_content, OnDescFinished);
        }

        if (mRoleImageDic == null)
        {
            mRoleImageDic = new Dictionary<int, Sprite>();
        }
        if (mRoleNameDic == null)
        {
            mRoleNameDic = new Dictionary<int, Sprite>();
        }

        if (RoleImage != null && CurShowHero.Owner != null && CurShowHero.Owner.Owner != null)
        {
            if (mRoleImageDic.ContainsKey(CurShowHero.Owner.Owner.RoleID))
            {
                RoleImage.sprite = mRoleImageDic[CurShowHero.Owner.Owner.RoleID];
            }
            else
            {
                int _RoleID = CurShowHero.Owner.Owner.RoleID;
                // The load is asynchronous, so the role ID is captured first. A late result is
                // applied only if the hero still has that role, and the cache is filled either
                // way. ContainsKey is checked again because two loads for the same role can both
                // finish before either is cached.
                BResourcesManager.GetCloneRes("Image", CurShowHero.Owner.Owner.RoleInfo.res, (_Data) =>
                {
                    Sprite _Icon = _Data.GetRes<Sprite>();
                    if (_Icon != null)
                    {
                        if (CurShowHero != null && CurShowHero.Owner != null && CurShowHero.Owner.Owner != null && CurShowHero.Owner.Owner.RoleID == _RoleID)
                        {
                            RoleImage.sprite = _Icon;
                        }
                        if (!mRoleImageDic.ContainsKey(_RoleID))
                        {
                            mRoleImageDic.Add(_RoleID, _Icon);
                        }
                    }
                });
            }
        }

        if (RoleName != null && CurShowHero.Owner != null && CurShowHero.Owner.Owner != null)
        {
            if (mRoleNameDic.ContainsKey(CurShowHero.Owner.Owner.RoleID))
            {
                RoleName.sprite = mRoleNameDic[CurShowHero.Owner.Owner.RoleID];
            }
            else
            {
                int _RoleID = CurShowHero.Owner.Owner.RoleID;
                // Name sprites come from the Icon group as RoleName_ plus the role ID, so role 3
                // loads RoleName_3. The stale-result and cache checks work as for the role image.
                BResourcesManager.GetCloneRes("Icon", "RoleName_" + _RoleID, (_Data) =>
                {
                    Sprite _Icon = _Data.GetRes<Sprite>();
                    if (_Icon != null)
                    {
                        if (CurShowHero != null && CurShowHero.Owner != null && CurShowHero.Owner.Owner != null && CurShowHero.Owner.Owner.RoleID == _RoleID)
                        {
                            RoleName.sprite = _Icon;
                        }
                        if (!mRoleNameDic.ContainsKey(_RoleID))
                        {
                            mRoleNameDic.Add(_RoleID, _Icon);
                        }
                    }
                });
            }
        }
    }

    public void OnDescFinished()
    {
        if (mPlaneShower != null)
        {
            // Wraps around the plane list: with 4 planes, index 3 becomes 0. An empty list makes
            // the modulo throw.
            m_CurShowingPlaneIndex = (++m_CurShowingPlaneIndex) % mPlaneShower.PlaneList.Count;
            mPlaneShower.Index = m_CurShowingPlaneIndex;
        }
    }

    public void OnDisable()
    {
    }

    #region 按钮事件部分
    //角色列表
    public void OpenDTRoleList()
    {

        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);            //操作成功播放音效
        }

        // Plays only the close animation; no window is opened here.
        PlayCloseAnimation();
    }

    public void OpenDTPlaneList()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);            //操作成功播放音效
        }

        PlayCloseAnimation();
    }

    public void OpenDTMap()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);            //操作成功播放音效
        }

        DTRoot.OPEN(EDTWindowType.EDT_MS_Map);
        PlayCloseAnimation();
    }

    public void OpenOnLineShop()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);            //操作成功播放音效
        }

        DTRoot.OPEN(EDTWindowType.EDT_MS_Activity);
        PlayCloseAnimation();
        
    }
    //商城
    public void OpenDTStore()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);            //操作成功播放音效
        }
		DTRoot.OPEN(EDTWindowType.EDT_MS_Store);
		PlayCloseAnimation();
	}

    //成就
    public void OpenDTAchievement()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);            //操作成功播放音效
        }
        DTRoot.OPEN(EDTWindowType.EDT_MS_Achievement);
        PlayCloseAnimation();
    }

    //无尽
    public void OpenDTUnlimited()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);            //操作成功播放音效
        }
		// Opens the endless window without playing the close animation.
		DTRoot.OPEN(EDTWindowType.EDT_MS_Unlimited);
	}
    //机库
    public void OpenDTHangar()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);            //操作成功播放音效
        }
		DTRoot.OPEN(EDTWindowType.EDT_MS_Hangar);
		PlayCloseAnimation();
    }

    //军衔
    public void OpenDTLigeance()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);            //操作成功播放音效
        }
        // The close animation plays only when the module is unlocked.
        if (BBase.MY.MyOutLineCtrl.CheckOutLineFightModuleIsUnlock())
        {
            DTRoot.OPEN(EDTWindowType.EDT_MS_Ligeance);
            PlayCloseAnimation();
        }
        else
        {
            DTRoot.ROOT.ShowMessage("功能尚未开放");
        }
    }
    //排名
    public void OpenDTRanking()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);            //操作成功播放音效
        }
        DTRoot.OPEN(EDTWindowType.EDT_MS_Ranking);
    }
    //手册
    public void OpenDTManual()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);            //操作成功播放音效
        }
        DTRoot.OPEN(EDTWindowType.EDT_MS_Manual);
    }

    //vip
    public void OpenDTVip()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);            //操作成功播放音效
        }
        DTRoot.OPEN(EDTWindowType.EDT_MS_VIP);
    }

    //模式
    public void OpenDTMode()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);            //操作成功播放音效
        }
        DTRoot.OPEN(EDTWindowType.EDT_MS_Mode);
    }


    public void OpenWeb()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);            //操作成功播放音效
        }
        DTRoot.ROOT.ShowWeb(WelcomeURL, "公告");
    }

    public void OpenDTActivity()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);            //操作成功播放音效
        }
        DTRoot.ROOT.ShowMessage("功能尚未开放");
    }
    /// <summary>
    /// 机身列表右拉动
    /// </summary>
    public void OnPlaneViewNext()
    {
        if (mPlaneShower != null)
        {
            // Manual steps do not update m_CurShowingPlaneIndex, so the next OnDescFinished
            // advances from the stored index rather than this one.
            mPlaneShower.Index += 1;
        }
    }

    /// <summary>
    /// 机身列表左拉动
    /// </summary>
    public void OnPlaneViewPrev()
    {
        if (mPlaneShower != null)
        {
            mPlaneShower.Index -= 1;
        }
    }





    /// <summary>
    /// 指向点击机体的事件
    /// </summary>
    public void OnHeroCRT()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);            //操作成功播放音效
        }
        DTRoot.OPEN(EDTWindowType.EDT_MS_Hangar);
        PlayCloseAnimation();
    }
    #endregion

    private void FixedUpdate()
    {
        if (BKSin != null)
        {
            // Alpha pulses as sin(2t) × 0.08 + 0.05, between -0.03 and 0.13, while the RGB
            // channels are kept.
            BKSin.color = new Color(BKSin.color.r, BKSin.color.g, BKSin.color.b, Mathf.Sin(Time.time * 2) * 0.08f + 0.05f);
        }
    }


    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
        }
    }

    public void TestStatTest()
    {
        // Increments the enhance count, logs it, and sends it as the only parameter of an expense
        // event through the TalkingData listener.
        BBase.MY.MyStatistic.Enhance += 1;

        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("强化次数", BBase.MY.MyStatistic.Enhance);
        Debug.Log(string.Format("-=<Talkingdata : 强化次数：{0}>=-", BBase.MY.MyStatistic.Enhance));
        CSdkDataListener.ScheduleFuncWithType(SdkDataListener.EnDataType.TalkingData).SdkTrackEventWithParameters(param, SdkDataListener.EventLabelType.eltExpend, SdkDataListener.EventIDType.eItGame);
    }
}
