/*
 * Displays one plane at a time from PlaneList at the Mount point. Changing Index tweens the
 * current hero out towards To, or towards From when the direction is reversed. The new hero enters
 * from the opposite side, is stored back on its list entry, and is then passed to mOnChanged.
 * Instance is set in OnEnable, so the last enabled shower serves the static Next, Prev, CRT and
 * GetNow. The mShowing and mHiding flags make SetIndex ignore changes while a show or hide
 * coroutine is still setting up. PlaneList has to be loaded through one of the Read methods before
 * any index change can do anything.
 */
using System;
using System.Collections;

using DG.Tweening;

using UnityEngine;
using UnityEngine.Events;

//机库飞机摆放逻辑
public class BUI_PlaneShower : MonoBehaviour
{
	//函数类型 创建
	public delegate void CALLBACK_OnChanged(int _index, BUHero _now);


    /// <summary>
    /// 出现换装位置
    /// </summary>
    public bool TwowayUsed;

	//角色ID, 角色的飞机配置表
	public int RoleID;

	//角色飞机需要移动到的挂载点
	public Transform Mount;

	//角色飞机进场时候,飞机的初始位置
	public Transform From;

	//角色飞机出场时候,飞机要去的位置
	public Transform To;

	//飞机进场动画持续的时间！	
	public float EnterDuration;
	
	//飞机出场动画持续的时间
	public float ExitDuration;

    //飞机展示的来源
    public BBPlaneFrom PlaneFrom = BBPlaneFrom.pfALL;

    //飞机的配置
	public BBPlaneList PlaneList;

	//飞机更换后的回调函数
	public BUI_PlaneShower.CALLBACK_OnChanged mOnChanged;

    //开飞机的ap
    public bool OpenAP = true;

	//正在显示飞机
	public bool mShowing;
		
	//正在隐藏飞机
	public bool mHiding;

    //是否反转
	protected bool mOpposeDir;

    //当前飞机的序号
	protected int mIndex = -1;

	//单例
    public static BUI_PlaneShower Instance;

    public void SetCallBack(BUI_PlaneShower.CALLBACK_OnChanged _on)
    {
        mOnChanged = _on;
    }

    public void GetNowHero(CreatHeroCallFunc _CallFunc)
    {
        // A missing list or a missing entry still calls back with null, so callers always get
        // exactly one reply.
        if (PlaneList == null || PlaneList[mIndex] == null)
        {
            _CallFunc(null);
            return;
        }
        PlaneList[mIndex].GetNowHero(_CallFunc);
    }

    public void GetHeroByPlaneID(CreatHeroCallFunc _CallFunc)
    {
        if (PlaneList == null)
        {
            _CallFunc(null);
            return;
        }
        if (PlaneList[mIndex] != null)
        {
            PlaneList[mIndex].GetNowHero(_CallFunc);
            return;
        }
        _CallFunc(null);
    }

    //返回当前飞机的序号 或者 设置
    public int Index
    {
        get
        {
            return mIndex;
        }
        set
        {
            // The setter reverses the move direction when TwowayUsed is set and the new value is
            // below the current index. This is tested before wrapping, so Prev from 0 (0 > -1)
            // moves in reverse even though it lands on the last plane.
            SetIndex(value);
        }
    }

    /// <summary>
    /// 设置飞机的序号
    /// </summary>
    /// <param name="_index"></param>
    private void SetIndex(int _index)
    {
        //向前切换时反向移动
        mOpposeDir = (TwowayUsed && mIndex > _index);

        //没有飞机则退出
        if (PlaneList.mPlanes.Count < 1)
        {
            // An empty list leaves the index unchanged, but mOpposeDir has already been updated.
            return;
        }

        //如果设置的数据小于0
        if (_index < 0)
        {
            // Wraps below zero to the last plane; with 3 planes, -1 becomes 2.
            _index = PlaneList.Count - 1;
        }

        //如果设置的数据大于最后的一个飞机
        if (_index >= PlaneList.Count)
        {
            // Wraps past the end to the first plane; with 3 planes, Next from 2 gives 3, which
            // becomes 0.
            _index = 0;
        }

        //当前的序号和输入的序号相同则退除
        if (mIndex == _index)
        {
            return;
        }

        //不再出场和隐藏状态
        if (mShowing || mHiding)
        {
            // A change made while a show or hide is still setting up is dropped, not queued.
            return;
        }

        //隐藏之前修改的飞机
        GetNowHero((_Hero) =>
        {
            if (_Hero != null)
            {
                // The outgoing hero is hidden and then stored back on its list entry.
                HidePlane(_Hero, null);
                //成功后将当前飞机设置到出场飞机中
                PlaneList[mIndex].SetNowHero(_Hero);
            }
        });

        //设定当前的飞机的索引
        mIndex = _index;

        //获取飞机对象
        //创建飞机将飞机进行添加！
        GetNowHero((_Hero) =>
        {
            if (_Hero != null)
            {
                ShowPlane(_Hero, null);
                PlaneList[mIndex].SetNowHero(_Hero);
            }
            // mOnChanged is called without a null check, so SetCallBack must have been used before
            // any change that produces a hero.
            if (_Hero != null)
            {
                //调用回调方法 进行装置飞机
                mOnChanged(mIndex, _Hero);
            }
        });
    }

    /// <summary>
    /// 显示一架指定ID号的飞机 通过PlaneID
    /// </summary>
    /// <param name="_PlaneID"></param>
    /// <param name="_OnPlaneShow"></param>
    public void ShowPlaneByPlaneID(int _PlaneID, UnityAction _OnPlaneShow)
    {
        if (PlaneList.mPlanes.Count < 1)
        {
            return;
        }

        if (_PlaneID < 0)
        {
            return;
        }

        // Asking for the plane that is already current does nothing.
        if (PlaneList[mIndex] == PlaneList.GetPlaneByPlaneID(_PlaneID))
        {
            return;
        }
        // Stored before the lookup as the plane's list position, which GetHeroByPlaneID reads.
        mIndex = PlaneList.mPlanes.IndexOf(PlaneList.GetPlaneByPlaneID(_PlaneID));
        //获取飞机对象
        //创建飞机将飞机进行添加！
        GetHeroByPlaneID((_Hero) =>
        {
            // This path starts no hide for the previous hero, and mOnChanged receives the plane ID
            // here, while SetIndex passes the list index.
            if (_Hero != null)
            {
                ShowPlane(_Hero, _OnPlaneShow);
                mOnChanged(_PlaneID, _Hero);
                PlaneList[mIndex].SetNowHero(_Hero);
            }
        });
    }

	private void OnEnable()
	{
		// Instance is replaced on every enable, so the most recently enabled shower handles the
		// static calls.
		Instance = this;
    }

	//开始！
	private void Start()
	{		
		mShowing = false;
		mHiding = false;
	}

    public void Read(int _roleId, UnityAction CallFunc)
    {
        RoleID = _roleId;
        // Index = 0 runs right after the load coroutine starts; it does nothing if PlaneList has
        // no planes yet at that moment.
        Read(CallFunc);
        Index = 0;
    }

    /// <summary>
    /// 读取当前对应主角的飞机模型
    /// </summary>
    public void ReadAllPlanesFromHangar(UnityAction _OnFinished)
    {
        // PlaneFrom stays at pfHangar for every later Read, including Read(int, UnityAction).
        PlaneFrom = BBPlaneFrom.pfHangar;
        Read(_OnFinished);
    }

    private void Read(UnityAction _OnFinished)
    {
        //获取当前的飞机
        StartCoroutine(PlaneList.Load(PlaneFrom, 0, _OnFinished));
    }

    /// <summary>
	/// 展示一架飞机
	/// </summary>
	/// <param name="_hero"></param>
	/// <param name="_OnMoveFinished"></param>
	private void ShowPlane(BUHero _hero, UnityAction _OnMoveFinished)
    {
        if (_hero != null && this != null)
        {
            // The this != null test is Unity's destroyed-object check, so no coroutine starts on a
            // destroyed shower.
            StartCoroutine(HeroShower(_hero, _OnMoveFinished));
        }
    }

    /// <summary>
	/// 删除出场飞机
	/// </summary>
	/// <param name="_hero"></param>
	/// <param name="_OnMoveFinished"></param>
	private void HidePlane(BUHero _hero, UnityAction _OnMoveFinished)
    {
        if (_hero != null)
        {
            StartCoroutine(HeroHider(_hero, _OnMoveFinished));
        }
    }

	//出现飞机
	private IEnumerator HeroShower(BUHero _hero, UnityAction _OnMoveFinished)
	{
		// The flag clears a frame after the tween starts, not when it ends, so SetIndex can accept
		// a new index while the plane is still moving.
		mShowing = true;
        if (_hero != null)
        {
            yield return 0;
            // In reverse the hero starts at To, the point a forward exit leaves through, so entry
            // and exit always use opposite sides.
            if (mOpposeDir)
            {
                _hero.transform.position = To.position;
            }
            else
            {
                _hero.transform.position = From.position;
            }
            // The scale is reset to one because HeroHider ends by scaling a hero down to zero.
            _hero.transform.localScale = Vector3.one;

            yield return 0;
            _hero.transform.DOMove(Mount.position, EnterDuration).OnComplete(() =>
            {
                // Firing is switched on only when the move into Mount has finished, and only if
                // OpenAP is set.
                if (OpenAP)
                {
                    _hero.Attacker.Open("ALL");
                }

                if (_OnMoveFinished != null)
                {
                    _OnMoveFinished();
                }
            });
        }
        yield return 1;
		mShowing = false;
	}

	//隐藏飞机！
	private IEnumerator HeroHider(BUHero _hero, UnityAction _OnMoveFinished)
	{
		// Firing stops first, then the coroutine waits 0.1 seconds before the exit tween starts.
		// The flag stays set through that wait and clears a frame or so after the tween begins.
		mHiding = true;
        if (_hero != null)
        {
            //卸载载飞机飞机!飞机卸载前停止发射
            _hero.Attacker.Close("ALL");
            //等待0.1s,清除声音通道
            yield return new WaitForSeconds(0.1f);
            if (mOpposeDir)
            {
                _hero.transform.DOMove(From.position, ExitDuration).OnComplete(() =>
                {
                    // Scaling to zero at the end of the exit hides the hero without destroying it,
                    // so it can be shown again later.
                    _hero.transform.localScale = Vector3.zero;
                    if (_OnMoveFinished != null)
                    {
                        _OnMoveFinished();
                    }
                });
            }
            else
            {
                _hero.transform.DOMove(To.position, ExitDuration).OnComplete(() =>
                {
                    _hero.transform.localScale = Vector3.zero;
                    if (_OnMoveFinished != null)
                    {
                        _OnMoveFinished();
                    }
                });
            }
            yield return 0;
        }
        yield return 1;
		mHiding = false;
	}

	//一些静态函数！使用静态函数调用可以更好的用于非垮界面调用
	public static void Next()
	{
        if (Instance != null)
        {
            // Goes through the setter, so the index wraps and the show and hide flags apply.
            Instance.Index++;
        }
	}

	public static void Prev()
	{
        if(Instance != null)
        {
            // With TwowayUsed set, this moves in reverse, including the wrap from 0 to the last
            // plane.
            Instance.Index--;
        }
	}

    public static void CRT()
    {
        if(Instance != null)
        {
            Instance.GetNowHero((BUHero _Hero)=> {
                if (_Hero != null)
                {
                    // Fills the current hero's power; nothing happens when there is no instance or
                    // no current hero.
                    _Hero.SetPowerFull();
                }
            }); 
        }
    }
		
	public static void GetNow(CreatHeroCallFunc _CallFunc)
	{
        if (Instance != null)
        {
            Instance.GetNowHero(_CallFunc);
            return;
        }
        // With no instance, the callback still runs once with null.
        _CallFunc(null);
	}

}
