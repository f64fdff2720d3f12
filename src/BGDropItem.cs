/*
 * Moves a dropped pickup until a hero collects it. It scales in on Start, and Live stores its item
 * data and enters epPrepare, where it drifts slowly and falls. When the player's hero comes within
 * Size, or a hero body enters its 2D trigger, it switches to epTracker and homes in with rising
 * speed. Within EatRange it plays the eat sound, hands Data to the hero and deactivates. Losing
 * the target, or a gap larger than Size, returns it to epPrepare.
 */
using DG.Tweening;
using UnityEngine;

public class BGDropItem : MonoBehaviour
{
    public BDItemData Data;

    protected DROPSTATE mState;

    public  ICSoundEFF     Mod_Sound_Eat;

    protected GameObject MOD;

    /// <summary>
    /// Size is the radius for starting and keeping a chase; ACC scales the chase acceleration.
    /// </summary>
    public float FloatRange = 1.0f;
    public float Size       = 2.0f;
    public float ACC        = 4.0f;

    public float FallDownSpeed = 10;

    /// <summary>
    /// Drift origin recorded by Prepare for the FloatRange check.
    /// </summary>
    protected Vector3 mOPos;

    public float EatRange = 0.5f;

    protected BUHero mTracker;

    public  bool    IsHited;
    protected float mSpeed;

    /// <summary>
    /// Time.time of the last heading refresh.
    /// </summary>
    protected float _lastRedir;

    protected Vector3 _lastfllowDir;

    /// <summary>
    /// Time.time of the last in-range check.
    /// </summary>
    protected float _lastRepare;

    protected Vector3 mDir = Vector3.zero;

    public DROPSTATE State
    {
        get { return mState; }
        set {                SetState(value);}
    }

    protected virtual void SetState(DROPSTATE _state)
    {
        mState = _state;
    }

    private void Awake()
    {

    }

    protected virtual void Start()
    {
        transform.localScale = Vector3.zero;
        // Grows from zero to a random scale of 0.7 to 1 over 0.2 s with DOTween.
        transform.DOScale( Vector3.one * Random.Range( 0.7f,1f) , 0.2f );
    }

    /// <summary>
    /// Tilts the item by a random 5 to 20 degrees around the x axis and then the y axis before
    /// drifting starts.
    /// </summary>
    public virtual void Live(BDItemData _item, GameObject _MOD, bool _isroot)
    {
        Data = _item;
        MOD = _MOD;
        transform.localRotation = Quaternion.AngleAxis(Random.Range(5.0f, 20.0f), Vector3.right) *
                                  Quaternion.AngleAxis(Random.Range(5.0f, 20.0f), Vector3.up);
        Prepare();
    }

    /// <summary>
    /// Resets the speed and drift direction and makes the current position the drift origin; it
    /// runs at spawn and whenever tracking is lost.
    /// </summary>
    protected void Prepare()
    {
        State = DROPSTATE.epPrepare;
        mSpeed = 0f;
        mOPos = transform.position;
        mDir = Vector3.zero;
        Invoke("OpenTrigger", 0.1f);
    }

    private void OpenTrigger()
    {
    }

    protected void Tracke(BUHero _hero)
    {
        State = DROPSTATE.epTracker;
        mTracker = _hero;
        mSpeed = 0f;
    }

    public virtual void Dead()
    {
        gameObject.SetActive(false);
    }

    protected void OnTriggerEnter2D(Collider2D collision)
    {
        BUBody tmpBody = collision.GetComponent<BUBody>();
        // GetType() equality matches BUHero exactly, so a body owned by a subclass of BUHero does
        // not start tracking.
        if( tmpBody != null && tmpBody.Owner != null && tmpBody.Owner.GetType() == typeof( BUHero) ) 
        {
            Tracke(tmpBody.Owner as BUHero );
        }
    }

    protected virtual void Update()
    {
        // Without player data there is no hero to measure against, so the item does not move.
        if (BBase.MY == null || BBase.MY.MyHero == null)
        {
            return;
        }
        // Only BBase.MY.MyHero is checked by distance; other heroes start tracking only through
        // the trigger.
        if (State == DROPSTATE.epPrepare)
        {
            float _ds = Vector3.Distance(transform.position, BBase.MY.MyHero.transform.position);
            if (_ds < Size)
            {
                Tracke(BBase.MY.MyHero);
                return;
            }
        }
        if (State == DROPSTATE.epTracker)
        {
            if( mTracker == null ) 
            {
                Prepare();
                return;
            }
            float _ds = Vector3.Distance( transform.position , mTracker.transform.position );
            if (_ds < EatRange)
            {
                OnBeFood(mTracker);
                return;
            }
                
            // A hero who moves beyond Size is let go only on a frame at least 0.3 s after the last
            // in-range check.
            if (Time.time - _lastRepare > 0.3f)
            {
                if ( _ds > Size )
                {
                    Prepare();
                    return;
                }
                _lastRepare = Time.time;
            }
                
            // Speed grows by 0.1 + ACC / (0.1 + d²) per second. With ACC 4 that is about 3.7 at d
            // = 1 and about 8.8 at d = 0.6, so the pull sharpens as the gap closes, up to the cap
            // of 18.
            float _sppeed = 0.1f + ACC / ( 0.1f + _ds * _ds );
            mSpeed += _sppeed * Time.deltaTime;
            if (mSpeed > 18f)
            {
                mSpeed = 18f;
            }
                
            // The heading is refreshed every 0.1 s, so the item follows a moving hero in short
            // straight legs.
            if (Time.time - _lastRedir > 0.1f)
            {
                _lastfllowDir = ( mTracker.transform.position - transform.position ).normalized;
                _lastRedir = Time.time;
            }
                
            transform.position += _lastfllowDir * mSpeed * Time.deltaTime;
        }
        else if (State == DROPSTATE.epPrepare)
        {
            float _ds = Vector3.Distance( transform.position , mOPos );
            if (_ds > FloatRange)
            {
                Vector3 _target = UnityEngine.Random.onUnitSphere * FloatRange;
                Vector3 _Dir = ( _target - transform.position ).normalized;
                _Dir.Normalize();
            }
            else
            {
                // A random drift direction is picked once after Prepare zeroes mDir and is kept
                // afterwards.
                if (mDir.magnitude <= 0)
                {
                    mDir = UnityEngine.Random.onUnitSphere;
                    mDir.Normalize();
                }
            }

            // Drift of 0.3 units per second is small against FallDownSpeed, 10 by default, so the
            // item mostly sinks.
            transform.position += mDir * 0.3f * Time.deltaTime + Vector3.down * FallDownSpeed * Time.deltaTime;
        }
    }

    protected virtual void OnHitAtHero(BUHero _hero)
    {
        OnBeFood(_hero);
    }

    /// <summary>
    /// Data goes to the hero only when there is one; the item is then deactivated rather than
    /// destroyed.
    /// </summary>
    protected void OnBeFood(BUHero _hero)
    {
        if (Mod_Sound_Eat != null)
        {
           ICSpeaker.SOUND.PlaySound(Mod_Sound_Eat);
        }

        if (_hero != null)
        {
            _hero.OnLevelDropEat(Data);
        }
        Dead();
    }

    /// <summary>
    /// Overwrites Data.Count with the numeric value of _State before handing Data to the hero.
    /// </summary>
    protected virtual void OnBeFood(BUHero _hero,BGItemStarState _State)
    {
        if (Mod_Sound_Eat != null)
        {
           ICSpeaker.SOUND.PlaySound(Mod_Sound_Eat);
        }

        if (_hero != null)
        {
            int tmpCount = (int)_State;
            Data.Count = tmpCount;
            _hero.OnLevelDropEat(Data);
        }
        Dead();
    }

    public enum DROPSTATE
    {
        epPrepare = 0,
        epTracker = 1,
        epFallDown
    }
}
