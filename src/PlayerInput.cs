/*
 * Drags target with the first finger or the mouse: OnStart records where the touch began and where
 * target stood, and each frame after that OnMove keeps target at the same offset from the pointer,
 * clamped inside the camera view. Nothing moves until OnStart has been called, and it also resumes
 * play through the pause display when one exists.
 */
using UnityEngine;

public class PlayerInput : MonoBehaviour
{
	public static PlayerInput instance;
	public Transform target;

	public Rigidbody2D Rig2d;

	public bool IsComputer = false;

	public float speed;

	Vector3 lastPoint = Vector3.zero;
	Vector3 currentPoint = Vector3.zero;
	Vector3 endPoint = Vector3.zero;
	private Vector3 startTouchPoint = Vector3.zero;
	private Vector3 startTargetPoint = Vector3.zero;

	public bool StartPos = true;
	private bool isTouched;

	private Vector3 bottomLeft;
	private Vector3 topRight;

	private bool initTarget = false;
	private Vector3 finger;
	public Camera Cameras;
	private Vector3 Nowfinger;

	public void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	public void Start()
	{
		// Viewport corners (0,0) and (1,1) become world-space bounds, fixed from here on.
		bottomLeft = Cameras.ViewportToWorldPoint(Vector3.zero);
		topRight = Cameras.ViewportToWorldPoint(Vector3.one);

	}
	public void OnStart()
	{
		isTouched = true;
		// 取消暂停显示
		if (UIPauseShow.instence != null)
		{
			UIPauseShow.instence.PauseUIActive = false;
			UIPauseShow.instence.PauseShow();
			UIPauseShow.instence.Astart();
		}
		if (Input.touchCount > 0)
		{
			Nowfinger = Input.GetTouch(0).position;
			if (Input.touchCount > 1)
			{
				finger = Input.GetTouch(1).position;
			}

			startTouchPoint = Cameras.ScreenToWorldPoint(Nowfinger);
		}
		else
		{ 
			startTouchPoint = Cameras.ScreenToWorldPoint(Input.mousePosition);
		}
		if (target != null)
		{
			initTarget = true;
			startTargetPoint = target.position;
		}
	}
	public void OnMove()
	{
		// If target was missing at OnStart, the first call after it appears captures both
		// baselines.
		if (!initTarget)
		{
			if (target != null)
			{
				initTarget = true;
				startTargetPoint = target.position;
				if (Input.touchCount > 0)
				{
					startTouchPoint = Cameras.ScreenToWorldPoint(Nowfinger);
				}
				else { 
					startTouchPoint = Cameras.ScreenToWorldPoint(Input.mousePosition); 
				}
			}
			else
			{
				return;
			}
		}

		// Nowfinger is refreshed from the first touch every frame on the touch path.
		if (Input.touchCount > 0)
		{
			Nowfinger = Input.GetTouch(0).position;
			currentPoint =Cameras.ScreenToWorldPoint(Nowfinger);
		}
		else
		{
			currentPoint = Cameras.ScreenToWorldPoint(Input.mousePosition);
		}
		// If target began at (0,0), the touch at (1,1), and the pointer is now at (2,3), nextPos
		// is (1,2) before clamping.
		Vector3 nextPos = startTargetPoint + currentPoint - startTouchPoint;
		// Margins keep target 0.8 from the sides, 1 above the bottom edge and 1.8 below the top.
		nextPos.x = Mathf.Clamp(nextPos.x, bottomLeft.x + 0.8f, topRight.x - 0.8f);
		nextPos.y = Mathf.Clamp(nextPos.y, bottomLeft.y +1f, topRight.y-1.8f);
		int num = Input.touchCount;
		if (Input.touchCount > 0)
		{
            //当触碰了一次屏幕
            if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                StartPos = true;
                if (StartPos)
                {
                    Nowfinger = Input.GetTouch(0).position;

                    MoveTo(nextPos, speed);
                }
            }
            //当第一根手指结束触碰
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                StartPos = false;
            }
            //第二根手指文在屏幕上
            if (Input.touchCount > 1 && Input.GetTouch(1).phase == TouchPhase.Began && StartPos == false)
            {
                // Runs when a second touch begins while StartPos is false, which the Ended check
                // above sets.
                MoveTo(nextPos, speed);
            }
        }
        else
        {
            // With no touches, the mouse path moves target every frame.
            MoveTo(nextPos, speed);
        }
		lastPoint = currentPoint;
	}
	// Update is called once per frame
	public void Update()
	{
		if (!isTouched)
		{
			return;
		}
		
		if (target != null)
		{
			OnMove();
		}
	}

	public void MoveByRigid(Vector2 _direction, float _speed)
	{
		// Velocity scales with deltaTime, so it changes with frame rate.
		Rig2d.velocity = _direction * _speed * Time.deltaTime;
	}
	//电脑上移动英雄
	void TouchAndMove(Transform ob)
	{
		// While the left button is held, ob snaps to the pointer with z flattened to 0.
		if (Input.GetMouseButton(0))
		{
			Vector3 mousPos = Cameras.ScreenToWorldPoint(Input.mousePosition);

			mousPos.z = 0;
			ob.position = mousPos;
		}
	}

	public void MoveTo(Vector3 _pos, float _speed)
	{
		target.transform.position = _pos;
	}
}
