/*
 * An effect that places itself at an offset from a parent transform, optionally follows it through
 * BPFollower, becomes active and deactivates itself after Life seconds. EFFPlay takes an instance
 * from the "EFF" pool using a template, then plays it.
 */
using UnityEngine;

public class EFF : MonoBehaviour
{
    public float Life = 0.3f;
    public float Z = -2;
    public bool Follow;

    private void OnEnable()
    {
        // Scheduled on every enable, so each reuse starts its own Life timer.
        Invoke("Dead", Life);
    }
    public void Dead()
    {
        this.gameObject.SetActive(false);
    }

    public EFF Play(Transform _parent, Vector3 _offset, bool _follow)
    {
        // The offset is in the parent's local space, so (0, 1, 0) sits one unit along the parent's
        // up axis, scaled by the parent.
        this.transform.position = _parent.TransformPoint(_offset);
        this.transform.rotation = _parent.rotation;
        if (_follow)
        {
            BPFollower.AddFollower(this.transform, _parent, _offset);
        }
        // Activation comes last, so OnEnable starts the timer only after the effect has been
        // placed.
        this.gameObject.SetActive(true);
        return this;
    }
    public EFF Play(Transform _parent, bool _follow)
    {
        return Play(_parent, Vector3.zero, _follow);
    }
    public static EFF EFFPlay(Transform _parent, bool _follow, EFF _mod)
    {
        return EFFPlay(_parent, Vector3.zero, _follow, _mod);
    }
    public static EFF EFFPlay(Transform _parent, Vector3 _offset, bool _follow, EFF _mod)
    {
        // A null template, or a pool that returns nothing, gives null instead of an effect.
        if (null == _mod)
        {
            return null;
        }
        EFF _eff = BPoolMan.POOL["EFF"].Create<EFF>(_mod);
        if (_eff == null)
        {
            return null;
        }
        return _eff.Play(_parent, _offset, _follow);
    }
}
