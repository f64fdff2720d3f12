/*
 * Drags its object by the first touch or the held left mouse button. Each frame the pointer is
 * converted to world space, and the transform moves by the change since the previous frame unless
 * the result leaves Bound. Bound is the centred AviableArea fraction of the camera viewport in
 * world units, worked out once in Start. A float.MaxValue vector in _Last marks that no pointer
 * was held. AddFocus and RemoveFocus attach and strip the component from other objects.
 */
using UnityEngine;

public class BGTouchMove : MonoBehaviour
{
    public float SpeedMax = 999;
    public float AviableArea = 0.9f;
    public Camera MyCarmera;

    /// <summary>
    /// Sentinel whose magnitude is far above 9999 means "no pointer last frame". Real world
    /// positions must stay below 9999 in magnitude for this test to hold.
    /// </summary>
    Vector2 _Last = Vector2.one * float.MaxValue;

    public Transform mTrans;
    protected Rect Bound;
    void Awake()
    {
        if (mTrans == null)
        {
            mTrans = transform;
        }

        if (MyCarmera == null)
        {
            MyCarmera = Camera.main;
        }
    }
    void Start()
    {
        if (MyCarmera != null)
        {
            // With AviableArea 0.9 the corners are viewport (0.05,0.05) and (0.95,0.95), converted
            // to world points.
            Vector2 smin = MyCarmera.ViewportToWorldPoint(Vector2.one * (1 - AviableArea) * 0.5f);
            Vector2 smax = MyCarmera.ViewportToWorldPoint(Vector2.one * (1 + AviableArea) * 0.5f);
            Bound = Rect.MinMaxRect(smin.x, smin.y, smax.x, smax.y);
        }
    }

    /// <summary>
    /// A touch takes priority over the mouse. With neither, the sentinel is returned.
    /// </summary>
    Vector2 GetTouchPoint()
    {
        Vector2 last = Vector2.one * float.MaxValue;
        if (Input.touchCount > 0)
        {
            last = Input.GetTouch(0).position;
            last = MyCarmera.ScreenToWorldPoint(last);
        }
        else if (Input.GetMouseButton(0))
        {
            last = Input.mousePosition;
            last = MyCarmera.ScreenToWorldPoint(last);
        }
        return last;
    }

    /// <summary>
    /// Opens the EDT_CS_GameOCC window and runs game time at 0.2 speed; TouchPointDown opens the
    /// battle window and restores speed 1.
    /// </summary>
    void TouchPointUP()
    {
        DTRoot.OPEN(EDTWindowType.EDT_CS_GameOCC);
        Time.timeScale = 0.2f;
    }
    void TouchPointDown()
    {
        DTRoot.OPEN(EDTWindowType.EDT_CS_Battle);
        Time.timeScale = 1f;
    }

    void Update()
    {
        if (MyCarmera == null)
        {
            return;
        }

        // On the first frame of a press the position is only recorded, so the object does not jump
        // to the pointer.
        if (_Last.magnitude > 9999f)
        {
            Vector2 lt = GetTouchPoint();
            if (lt.magnitude < 9999f)
            {
                _Last = lt;
                return;
            }
        }

        if (_Last.magnitude < 9999f)
        {
            Vector2 lt = GetTouchPoint();
            // On release the sentinel is stored, so the next press starts fresh.
            if (lt.magnitude > 9999f)
            {
                _Last = lt;
            }
            else
            {
                // For example, last (1,1) and now (1.5,0.8) gives a move of (0.5,-0.2). Assigning
                // a Vector2 position sets z to 0.
                Vector2 mv = (lt - _Last);
                Vector2 newp = (Vector2)transform.position + mv;
                if (Bound.Contains(newp))
                {
                    transform.position = newp;
                }

                // _Last advances even when the move was rejected, so motion pushing against the
                // edge is dropped rather than saved up.
                _Last = lt;
            }
        }
    }

    /// <summary>
    /// Values are set after AddComponent. A new component reads AviableArea in its Start before its
    /// first Update, but an existing one keeps the Bound it already computed.
    /// </summary>
    public static BGTouchMove AddFocus(GameObject _who, float _speed, float _area)
    {
        BGTouchMove who = _who.GetComponent<BGTouchMove>();
        if (who == null)
            who = _who.AddComponent<BGTouchMove>();

        who.SpeedMax = _speed;
        who.AviableArea = _area;
        return who;
    }

    /// <summary>
    /// Destroys every BGTouchMove on the object; Destroy takes effect at the end of the frame.
    /// </summary>
    public static void RemoveFocus(GameObject _who)
    {
        BGTouchMove[] bmove = _who.GetComponents<BGTouchMove>();
        foreach (var b in bmove)
        {
            GameObject.Destroy(b);
        }
    }
}
