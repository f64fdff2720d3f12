/*
 * Turns a 2D object so its up axis points along a direction picked by FaceType: toward FaceDenst
 * or a target, toward or away from x = 0, straight up or down, along its own recent motion from
 * BPMoveDirector, or toward a hero. LateUpdate works the direction out again once more than Smart
 * seconds have passed, flattens it to the XY plane and reapplies the cached result every frame.
 * AddFace reuses or adds the component and sets Smart to 0, so the direction is refreshed on every
 * frame in which time advances.
 */
using UnityEngine;

public enum BPFaceType
{
    ftNone = 0,
    ftMoveDir,
    ftCurrentHero,
    ftX0,
    ftX0_Oppose,
    ftPoint,
    ftFixed,
    ftTarget,
    ftTargetVertical,
    FT_TowardsBack,
    
}


public class BPFacer : MonoBehaviour {
    public float       FaceSpeed = 180;
    public float    Smart = 0.1f;
    protected Transform mTargert=null;
    public BPFaceType FaceType;
    public Vector3 FaceDenst;
    /// <summary>
    /// Last normalized facing; while it is zero the rotation is left alone.
    /// </summary>
    protected Vector3 _NOWDIR = Vector3.zero;
    protected float _Last;
    public bool Facing;
    public void Reset()
    {      
        mTargert = null;
        Facing = false;
        FaceDenst = Vector3.zero;
        // Clearing the mover's path history makes ftMoveDir fall back to transform.up until two
        // new positions are recorded.
        BPMoveDirector.AddDirector(transform).Reset();
    }
    private void LateUpdate()
    {
        if (Time.time - _Last > Smart) {
            Vector3 _dddd = GetFaceDir(FaceType);
            // Dropping z keeps the turn in the XY plane; a direction that becomes zero here is
            // skipped below, so the object keeps its current facing.
            _dddd.z = 0;
            _NOWDIR = _dddd.normalized;
           _Last = Time.time;
        } 
        if (_NOWDIR != Vector3.zero) {

            transform.up = _NOWDIR;
        }
    }

    public Vector3 GetFaceDir(BPFaceType _type)
    {
        Vector3 _face = FaceDenst;
        Vector3 _dir = transform.up;
        _face.z = transform.position.z;
        // Types without a case, such as ftNone and FT_TowardsBack, return transform.up and so keep
        // the current facing.
        switch (_type)
        {
            case BPFaceType.ftNone:
             

                break;
            case BPFaceType.ftPoint:
                // Returns at once, aiming at FaceDenst taken as a point at this object's depth.
                return (_face - transform.position).normalized;
            case BPFaceType.ftFixed:
                _dir = _face.normalized;
                break;
            case BPFaceType.ftX0:
                // Faces toward x = 0: at x = 3 this gives Vector3.left, at x = -3 or x = 0
                // Vector3.right.
                _dir = (transform.position.x > 0) ? Vector3.left : Vector3.right;
                break;
            case BPFaceType.ftX0_Oppose:
                _dir = (transform.position.x < 0) ? Vector3.left : Vector3.right;
                break;
            case BPFaceType.ftTarget:
                // Without a target, FaceDenst is the point faced.
                if (mTargert != null) {
                    _face = mTargert.position;
                }
                _dir = (_face - transform.position).normalized;
                break;
            case BPFaceType.ftTargetVertical:
                if (mTargert != null) {
                    _face = mTargert.position;
                }
                if (_face.y > transform.position.y) {
                    _dir = Vector3.up;
                } else {
                    _dir = Vector3.down;
                }                
                break;
            case BPFaceType.ftMoveDir:
                _dir = BPMoveDirector.AddDirector(transform).MoveDir;
                break;
            case BPFaceType.ftCurrentHero:
                // Falls back to BUHero.CURRENT, and to the current facing when neither is set.
                if (BBase.MY != null && BBase.MY.MyHero != null) {
                    _dir = (BBase.MY.MyHero.transform.position - transform.position).normalized;
                } else  if (BUHero.CURRENT != null) {
                    _dir = (BUHero.CURRENT.transform.position - transform.position).normalized;
                }
                break;
        }
        return _dir;

    }
    public BPFacer SetPaceType(BPFaceType _type)
    {
        FaceType = _type;
        return this;
            
    }
    public BPFacer SetPaceSpeed(float _spd)
    {
        FaceSpeed = _spd;
        return this;

    }
    public BPFacer SetDefault(Vector3 _default)
    {
        FaceDenst = _default;
        return this;

    }
    /// <summary>
    /// Sets the transform that ftTarget and ftTargetVertical aim at; while it is null those modes
    /// use FaceDenst.
    /// </summary>
    protected void RequestTargetDetect(Transform _target)
    {
        mTargert = _target;
    }
    public static BPFacer AddFace(Transform _owner, BPFaceType _type)
    {
        BPFacer _face = _owner.GetComponent<BPFacer>();
        if (_face == null) {
            _face = _owner.gameObject.AddComponent< BPFacer>();
            
        }
        _face.Smart = 0;
        _face.FaceType = _type;
        _face.FaceDenst = Vector3.zero;
        _face.mTargert = null;
        _face.Facing = false;
        return _face;
    }
    public static BPFacer AddFace(Transform _owner, BPFaceType _type,Vector3 _denst,Transform _target)
    {
        BPFacer _face = _owner.GetComponent<BPFacer>();
        if (_face == null) {
            _face = _owner.gameObject.AddComponent<BPFacer>();

        }
        _face.Smart = 0;
        _face.FaceType = _type;
        _face.FaceDenst = _denst;
        _face.mTargert = _target;
        // Unlike the shorter overload, this keeps the given point and target and sets Facing to
        // true.
        _face.Facing = true;
        return _face;
    }
}
