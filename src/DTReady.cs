//用途：准备战斗界面
using UnityEngine;
using NL.U3D.UI.WindowFram;
using System.Collections.Generic;

public class DTReady : DeskTop
{
    /// <summary>
    /// Set only when the selected plane finishes its entrance; until then OnGOGOGO does nothing.
    /// </summary>
    private bool m_Schedule = false;

    public UnityEngine.UI.Text Title;    //准备战斗界面:创建的章节标题
    public BUIRockNum_Text StarCounter;  //星星数量

    public Transform PlaneFloat;         //战机表现容器
    /// <summary>
    /// Full swing of the float: PlaneFloat moves between _OPos minus FloatDelt and _OPos plus
    /// FloatDelt.
    /// </summary>
    public Vector2 FloatDelt = Vector2.right;
    public float FloatSpeed = 2; //战机上下浮动速度

    public BUIComPlaneCombatInfo PlaneInfo; //选择的战机的参数描述

    public BUI_PlaneShower Mod_PlaneShower;       //战机展示的Mod
    /// <summary>
    /// Instantiated in Load and destroyed in Close.
    /// </summary>
    protected BUI_PlaneShower mPlaneShower = null;
    /// <summary>
    /// Set by OnPlaneSelected; it can still be null when Start first shows it.
    /// </summary>
    protected BUHero NowHero = null;
    /// <summary>
    /// Stays -1 until the hangar load finds the role's current fighter.
    /// </summary>
    public int FightPlaneID = -1;

    public Transform mNowPlaneShower;
    public Transform FirstMod_PlaneForm;          //战机出场的起始位置
    public Transform FirstMod_PlaneTo;            //战机出场的终点偏移
    public float FirstMod_PlaneMoveToSpeed;       //战机上场的阶段的战机速度

    //角色的头像
    public List<Sprite> RoleIcon = null;
    public UnityEngine.UI.Image RoleHead = null;
    
    void Awake()
    {
        // Load runs in Awake so the plane shower exists before Start.
        this.Load();
    }

    //--------------------------
    private Vector2 _OPos;
    /// <summary>
    /// Centre and start time of the float, captured in Start.
    /// </summary>
    private float _OTime;


    void Start()
    {
        if (this.PlaneInfo != null)
        {
            this.PlaneInfo.ShowHero(this.NowHero);
        }

        if (this.PlaneFloat != null)
        {
            this._OPos = this.PlaneFloat.localPosition;
        }
        this._OTime = Time.time;

        //设置角色头像
        if (RoleHead != null && BBase.MY.NowMyRole != null)
        {
            // RoleID is 1-based: role 1 uses the first sprite in RoleIcon.
            RoleHead.sprite = RoleIcon[BBase.MY.NowMyRole.RoleID - 1];
        }

        ICMusicPlayer.PlayBuyItem();
    }

    /// <summary>
    /// 载入界面数据
    /// </summary>
    private void Load()
    {
        if (this.StarCounter != null)
        {
            // Shows the player's count of item ID 1, or 0 when there is no player data.
            if(BBase.MY != null)
                this.StarCounter.Num = BBase.MY.GetItemCount(1);
            else
                this.StarCounter.Num = 0;
        }

        if (this.Mod_PlaneShower != null)
        {
            this.mPlaneShower = Instantiate(this.Mod_PlaneShower);
            if (this.mPlaneShower != null)
            {
                this.mPlaneShower.name = "[PLANESHOWER_ReadyFight]";
                this.mPlaneShower.transform.position = Vector3.up * 9999;
                // The callback runs after the hangar planes are read; only then is the selection
                // callback bound and the current fighter shown, with PlaneMoveFinish letting
                // OnGOGOGO proceed once the entrance ends.
                this.mPlaneShower.ReadAllPlanesFromHangar(delegate()
                {
                    //绑定事件不会重复绑定，绑定此事件是为了箱战机的时候同时改变右边的战机属性
                    this.mPlaneShower.SetCallBack(this.OnPlaneSelected);
                    if (BBase.MY != null && BBase.MY.NowMyRole != null && BBase.MY.NowMyRole.NowFighter != null)
                    {
                        this.FightPlaneID = BBase.MY.NowMyRole.NowFighter.PlaneID;
                        this.mPlaneShower.ShowPlaneByPlaneID(BBase.MY.NowMyRole.NowFighter.PlaneID,this.PlaneMoveFinish);
                    }
                });
            }
        }
       
    }

    /// <summary>
    /// 战机移动完成
    /// </summary>
    private void PlaneMoveFinish()
    {
        this.m_Schedule = true;
    }

    private void OnPlaneSelected(int _index,BUHero _now) //每当战机改变的时候更改战机的显示参数
    {
        this.NowHero = _now;
        if (this.PlaneInfo != null)
        {
            this.PlaneInfo.ShowHero(this.NowHero);
        }
    }

    void FixedUpdate()
    {
        if (this.PlaneFloat != null)  //战机容器上下浮动
        {
            // Example: FloatSpeed 2 gives a period of pi seconds, about 3.14; with FloatDelt (1,
            // 0) the container swings one unit either side along X.
            float _DE = Mathf.Sin(this.FloatSpeed * (Time.time - this._OTime));
            this.PlaneFloat.localPosition = this._OPos + this.FloatDelt * _DE;
        }
    }

    //战机向后   右箭头代表战机向后
    public void OnPlaneShowNext()
    {
        if (this.mPlaneShower != null)
        {
            this.mPlaneShower.Index++;
        }
    }

    //战机向前   左箭头代表战机向前
    public void OnPlaneShowPrev()
    {
        if (this.mPlaneShower != null)
        {
            this.mPlaneShower.Index--;
        }
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void OnGOGOGO()
    {
        // The hero comes back through a callback: a null hero or a click before the entrance has
        // finished does nothing; otherwise the battle starts and the window closes with destroy
        // set.
        this.GetCurrentHero(delegate(BUHero _Hero)
        {
            if (_Hero == null)
            {
                return;
            }
            else
            {
                if (!m_Schedule) return;
                //载入战场
                BGCenter.GameStart(_Hero);
                this.Close(true);
            }
        });

    }

    public override float Close(bool _destroy)
    {
        if (this.mPlaneShower != null)
        {
            // The shower was instantiated without a parent, so it is outside this window's
            // hierarchy and must be destroyed on its own.
            Destroy(this.mPlaneShower.gameObject);
        }
        return base.Close(_destroy);
    }

    public void GetCurrentHero(CreatHeroCallFunc _CallFunc)
    {
        if (this.mPlaneShower != null)
        {
            this.mPlaneShower.GetHeroByPlaneID(_CallFunc);
        }
        else
        {
            // Without a shower the callback still runs, with null, so the caller gets an answer.
            _CallFunc(null);
        }
    }
}
