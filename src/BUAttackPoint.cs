/*
 * Drives one attack point on a unit. It lazily finds the first BCombater among its children and
 * switches it on or off together with every AudioSource under it. The point can open indefinitely,
 * or for a set time before Close is invoked. It can also be aimed, and a named request is matched
 * against its GameObject name. Combaters can be cloned from the "Barrage" resources and parented
 * here.
 */
using UnityEngine;

/// <summary>
/// 战斗物 -子物逻辑绘制
/// </summary>
public class BUAttackPoint : BASub<BUUnit>
{
    /// <summary>
    /// Filled once in Awake with every AudioSource on this object and its children; sources added
    /// later are not included.
    /// </summary>
    protected AudioSource[] SDD_Atts;

    /// <summary>
    /// 挂载的战斗物
    /// </summary>
    protected BCombater Combater;

    /// <summary>
    /// Checked only when the owner's exact type is BUHero: it allows opening while that hero is not
    /// at max power.
    /// </summary>
    public bool OpenInNormal=true;

    /// <summary>
    /// Checked only for a BUHero owner: it allows opening while the hero is at max power.
    /// </summary>
    public bool OpenInCrt=true;

    protected override void Awake()
    {
        base.Awake();
        SDD_Atts = GetComponentsInChildren<AudioSource>();
    }

    private void SDDOpen()
    {
        foreach (AudioSource _att in SDD_Atts)
        {
            if(_att == null) continue;
            if(_att.isPlaying) continue;
            _att.Play();
        }
    }

    private  void SDDClose()
    {
        foreach (AudioSource _att in SDD_Atts)
        {
            if(_att == null) continue;
            if(_att.isPlaying == false)continue;
            _att.Stop();
        }
    }

    /// <summary>
    /// 加载通用攻击物
    /// </summary>
    /// <param name="_name"></param>
    /// <returns></returns>
    public BCombater LoadCombater(string _name)
    {
        BCombater _barr=null;
        // The result is only set if this callback runs before GetCloneRes returns; otherwise the
        // method returns null. The clone is centred on this point with no local rotation, and
        // parenting is skipped if this component has already been destroyed.
        BResourcesManager.GetCloneRes("Barrage", _name, (_Data) =>{
            if(_Data!=null)
            {
                var _go = _Data.GetRes<Transform>().gameObject;
                _barr = _go.GetComponent<BCombater>();
                if (_barr != null&&this!=null)
                {
                    _barr.transform.SetParent(transform);
                    _barr.transform.localPosition = Vector3.zero;
                    _barr.transform.localRotation = Quaternion.identity;
                }
            }
        });
        return _barr;
    }

    /// <summary>
    /// 加载通用攻击物
    /// </summary>
    /// <param name="_name"></param>
    /// <param name="_delay"></param>
    /// <param name="_duration"></param>
    /// <param name="_speed"></param>
    /// <param name="_rotate"></param>
    /// <returns></returns>
    public BCombater LoadCombater(string _name, float _delay, float _duration, float _speed, float _rotate)
    {
        // When the clone exists, it is held with autoStart off, so it waits for Open. Its delay
        // and start speed are preset, and it is turned about z by _rotate degrees.
        BCombater _barr = LoadCombater(_name);
        if (_barr != null)
        {
            _barr.delay = _delay;
            _barr.startSpeed = _speed;
            _barr.transform.localRotation = Quaternion.Euler(0, 0, _rotate);
            _barr.autoStart = false;
        }

        return _barr;
    }

    /// <summary>
    /// 开启
    /// </summary>
    public void Open()
    {
        // The comparison is by exact type, so subclasses of BUHero skip this power gating.
        if(Owner.GetType()==typeof(BUHero))
        {
            bool _isPowerMax = (Owner as BUHero).mIsPowerMax;
            if (_isPowerMax && !OpenInCrt)
                return ;
            if (!_isPowerMax && !OpenInNormal)
                return ;
        }
        // The first BCombater child is cached, so later calls reuse it until it is destroyed.
        if (Combater == null)
            Combater = GetComponentInChildren<BCombater>();

        if (Combater != null)
        {
            Combater.Open();
        }

        SDDOpen();
    }

    /// <summary>
    /// 开启
    /// </summary>
    /// <param name="_time"></param>
    public void Open(float _time)
    {
        if (Combater == null)
            Combater = GetComponentInChildren<BCombater>();

        if (Combater != null)
        {
            Combater.Open();
            // Cancelling all pending invokes drops any earlier scheduled Close, so the newest
            // duration wins. A time of 0 or less becomes 0.1 seconds.
            CancelInvoke();
            if (_time <= 0) _time = 0.1f;
            Invoke("Close", _time);
        }

        // Sounds start even when no combater exists, and in that case no Close is scheduled to
        // stop them.
        SDDOpen();
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        if (Combater == null)
            Combater = GetComponentInChildren<BCombater>();

        if (Combater != null)
        {
            Combater.Close();
        }
        SDDClose();
    }

    /// <summary>
    /// 绘制方向
    /// </summary>
    /// <param name="_dir"></param>
    public void Face(Vector2 _dir)
    {
        // Points the local y axis along _dir.
        transform.up = _dir;
    }

    /// <summary>
    /// 开启
    /// </summary>
    protected void RequestAttackPointOpen(string _name)
    {
        string _n = _name.ToLower();
        // An empty request or "all" matches every point. Otherwise the point opens when the
        // request contains its name, ignoring case; "GunLeft,GunRight" opens a point named
        // "gunright".
        if (string.IsNullOrEmpty(_name) || _name.ToLower() == "all")
        {
            Open();
        }
        else if (_n.IndexOf(name.ToLower()) >= 0)
        {
            Open();
        }
    }

    /// <summary>
    /// 关闭
    /// </summary>
    protected void RequestAttackPointClose(string _name)
    {
        string _n = _name.ToLower();
        // Same matching as RequestAttackPointOpen: an empty request or "all" closes the point, as
        // does a request containing its name in any case.
        if (string.IsNullOrEmpty(_name) || _name.ToLower() == "all")
        {
            Close();
        }
        else if (_n.IndexOf(name.ToLower()) >= 0)
        {
            Close();
        }
    }

    /// <summary>
    /// 清空
    /// </summary>
    public void Clear()
    {
        if(Combater == null)
        {
            Combater = Combater = GetComponentInChildren<BCombater>();
        }
        
        if (Combater == null)
            return;

        // The cached reference is kept. Once Unity has destroyed the object it compares equal to
        // null, so a later Open or Close looks the child up again.
        Object.Destroy(Combater.gameObject);
    }
}
