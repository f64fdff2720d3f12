/*
 * Runs one laser beam. Each frame it aims the parent at TargetRefence or straight up, box-casts to
 * find the nearest body, and sizes the lines, collider and RootHeader to that distance. Open
 * starts the lines and the collision pulsing and schedules Close after LaserLife. Close stops them
 * and destroys the laser one second later.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class BLaser : BB {
    public float CombatDelay;
    public float LaserLife = 2f;
    public float LaserLength = 20f;
    public float LaserWidth = 0.5f;
    public LayerMask BreakLayer;
    public Transform TargetRefence;
    public Transform RootFire;
    public Transform RootHeader;
    protected BPLine[] mLines;
    public BLaserCollisionCtrl ColisionControl;
    public bool Opening;
    public float AttackDuration = 0.2f;
    private float _breakTime;
    protected float mDistace;
    private bool _inTargetModel;

    protected override void Awake() {
        base.Awake();
        // The lines come from the parent's children. The collider stays off until ColliderRunner
        // enables it after CombatDelay.
        mLines = transform.parent.GetComponentsInChildren<BPLine>();
        mCollider.enabled = false;
    }
    private void Update() {
        if (TargetRefence != null && TargetRefence.gameObject.activeInHierarchy) {
            _inTargetModel = true;
            // Turns the parent, whose up the box cast and fallback direction use.
            transform.parent.up = (TargetRefence.position - transform.parent.position).normalized;
        } else {
            // A laser that was locked on closes once its target is gone or inactive, rather than
            // falling back to pointing up.
            if (_inTargetModel) {
                Close();
                return;
            }
            transform.parent.up = Vector3.up;
        }
        mDistace = Mathf.Abs(LaserLength);
        var _breakvector = GetLaserBreak();
        if (_breakvector < float.MaxValue) {
            _breakTime = Time.time;
            // The 0.2 margin pushes the beam slightly past the hit point, so a hit at 5 gives 5.2.
            mDistace = _breakvector + 0.2f;
            foreach (var one in mLines) {
                one.LineTo(mDistace);
            }
        } else {
            foreach (var one in mLines) {
                one.LineTo(LaserLength);
            }
        }
        float direct = 1f;
        if (LaserLength >= 0) {
            direct = 1;
        } else if (LaserLength < 0) {
            direct = -1;
        }
        if (mCollider != null) {
            // The box spans from the origin to the tip. A distance of 5.2 and a width of 0.5 give
            // offset (0, 2.6) and size (0.5, 5.2); a negative LaserLength flips the offset.
            mCollider.offset = Vector2.up * direct * mDistace / 2f;
            (mCollider as BoxCollider2D).size = new Vector2(LaserWidth, mDistace);
        }
        if (RootHeader != null) {
            RootHeader.localPosition = Vector3.up * mDistace;
        }
    }
    private float GetLaserBreak() {
        float l = float.MaxValue;
        var startnode = transform.parent.position + transform.parent.up * Mathf.Abs(LaserLength) / 2f;
        var size = new Vector2(LaserWidth, Mathf.Abs(LaserLength));
        float angle = Vector3.Angle(Vector3.up, transform.up);
        angle *= Vector3.Cross(Vector3.up, transform.parent.up).z > 0 ? 1 : -1;
        // The box is centred half a beam ahead of the parent and cast LaserLength further along
        // its up, masked by BreakLayer. The result is the smallest distance from a hit point to
        // this object, counting only hits with a BUBody other than the parent, or float.MaxValue
        // if there are none.
        var breaks = Physics2D.BoxCastAll(startnode, size, angle, transform.parent.up, LaserLength, BreakLayer.value);
        if (breaks != null && breaks.Length > 0) {
            foreach (var one in breaks) {
                if (one.transform != transform.parent && one.transform.GetComponent<BUBody>() != null) {
                    var dis = Vector2.Distance(one.point, transform.position);
                    if (dis < l) {
                        l = dis;
                    }
                }
            }
        }
        return l;
    }
    public void Open() {
        foreach (var one in mLines) {
            one.Open();
        }
        Opening = true;
        if (ColisionControl != null) {
            ColisionControl.Open();
        }
        Invoke("Close", LaserLife);
    }
    private void Close() {
        foreach (var one in mLines) {
            one.Close();
        }
        Opening = false;
        if (ColisionControl != null) {
            ColisionControl.Close();
        }
        Invoke("DestroyAll", 1f);
    }
    private void DestroyAll() {
        Destroy(gameObject.transform.parent.gameObject);
        if (RootHeader != null) {
            Destroy(RootHeader.gameObject);
        }
    }
    public IEnumerator ColliderRunner() {
        yield return new WaitForSeconds(CombatDelay);
        if (!mCollider.enabled) {
            mCollider.enabled = true;
        }
        gameObject.SetActive(true);
        // Every AttackDuration the object is turned off for one frame and back on, which resets
        // the hit box again and again until Opening is false.
        while (Opening) {
            yield return new WaitForSeconds(AttackDuration);
            gameObject.SetActive(false);
            yield return 0;
            gameObject.SetActive(true);
            if (!mCollider.enabled) {
                mCollider.enabled = true;
            }
        }
        gameObject.SetActive(false);
    }
}
