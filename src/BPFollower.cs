/*
 * Pins an object at a fixed offset in another transform's local space, so it moves, turns and
 * scales with it; AddFollower puts the component on _owner and follows _parent.
 */
using UnityEngine;

public class BPFollower : MonoBehaviour {


    protected Transform mOwner;

    protected Vector3 mDPos;

  
    private void LateUpdate()
    {
        transform.position = mOwner.TransformPoint(mDPos);
    }
    public static BPFollower AddFollower(Transform _owner,Transform _parent,Vector3 _dpos)
    {
        BPFollower _foll = _owner.GetComponent<BPFollower>();
        if (_foll == null)
        {
            _foll = _owner.gameObject.AddComponent<BPFollower>();
            
        }
        _foll.mOwner = _parent;
        _foll.mDPos = _dpos;
        return _foll;
    }
}
