/*
 * Moves the player marker across the map between level buttons. Init starts it at the player's
 * last level, selects that button and snaps onto the button's first path node. SetTargetLevel
 * records a destination while the marker is idle. StartMovePath then tweens along the manager's
 * two way points, flips the facing on each tween update, swaps which button is selected and locks
 * the window. FinishMovePath returns the state to idle when the tween completes.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;


public class UIMapMover : MonoBehaviour {

    Animator animator;

    UIMapPath curPath;

    Vector2 curPos = new Vector2();

    Vector2 lastPos = new Vector2();

    public float moveSpeed = 0.001f;
    public MoverState state = MoverState.MS_Idle;
    /// <summary>
    /// The level the marker stands on; it changes to targetLevel as soon as a move starts, before
    /// the tween ends.
    /// </summary>
    public int selectedLevel=1;

    public int targetLevel;

    public Action CALLBACK_onStartMove;

    public Action CALLBACK_onFinishMove;

    public SpriteRenderer sr;

    public Animator animL;

    public Animator animR;

    public ICSoundEFF Mod_SE_MoveEffect;
    BUIMap win;

    DOTweenPath tweenPath;


    public void Init(BUIMap _win)
    {
        win = _win;
        selectedLevel = BBase.MY.MyMap.LastLevel;
        targetLevel = selectedLevel;
        // The raw LastLevel is stored before the clamp below, so BMap keeps 0 or a negative value
        // while selectedLevel becomes 1.
        BMap.Instance.CurrentLeve = selectedLevel;
        if (selectedLevel <= 0)
        {
            selectedLevel = 1;
        }
        win.manager.GetMapLevel(selectedLevel).SelectMapBt();
        animator = GetComponent<Animator>();
        tweenPath = GetComponent<DOTweenPath>();

        LetsMoveImmediately();
    }


    // Use this for initialization
    void Awake () {
    }


    private void OnEnable()
    {
        RectTransform r = this.transform as RectTransform;
        r.up = Vector3.up;

    }
    void Start () {
        animR.gameObject.SetActive(true);
        animL.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
    }

    public void ComputeDirection()
    {
        if (state == MoverState.MS_Moving)
        {
            RectTransform r = this.transform as RectTransform;
            r.up = Vector3.up;
            curPos = this.transform.position;
            Vector2 dir = curPos - lastPos;
            // A positive dot product with r.right sets the flag that flips the sprite and shows
            // animR instead of animL.
            bool isLeft = Vector3.Dot(dir, r.right) > 0;
            
            sr.flipX = isLeft;
            animR.gameObject.SetActive(isLeft);
            animL.gameObject.SetActive(!isLeft);
            // Saved after every update, so the next direction uses only the latest step.
            lastPos = this.transform.position;
        }
    }

    void ClearAction()
    {

    }

    void OnDestroy()
    {
        ClearAction();
    }



    public void SetTargetLevel(int _targetLevel)
    {
        SetTargetLevel(_targetLevel, selectedLevel);
    }

    public void SetTargetLevel(int _targetLevel,int _selectedLevel)
    {
        // A move in progress leaves the stored target as it is, and so does a target equal to the
        // given selected level.
        if (state == MoverState.MS_Moving)
        {
            return;
        }
        if (_targetLevel == _selectedLevel)
        {
            return;
        }
        targetLevel = _targetLevel;
    }

    void FinishMovePath()
    {
        state = MoverState.MS_Idle;
        if (animator != null)
        {
            animator.SetBool("IsMove", false);
        }
    }

    public void StartMovePath()
    {
        if (Mod_SE_MoveEffect != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_MoveEffect);
        }

        //使用dotweenpath
        if (tweenPath != null && state == MoverState.MS_Idle)
        {
            List<Vector3> wayPoints = win.manager.GetFullWayPoints(selectedLevel, targetLevel);
            if (wayPoints == null)
            {
                return;
            }
            if (animator != null)
            {
                animator.SetBool("IsMove", true);
            }
            // The tween is speed based, so 3 acts as a speed and the duration grows with distance;
            // CatmullRom curves through both points.
            this.transform.DOPath(wayPoints.ToArray(),3, PathType.CatmullRom).SetSpeedBased().OnUpdate(()=>{
                ComputeDirection();
            }).OnComplete(FinishMovePath);


            // The selection swaps when the tween starts, not when it finishes.
            win.manager.GetMapLevel(selectedLevel).DeselectMapBt();

            state = MoverState.MS_Moving;

            win.manager.GetMapLevel(targetLevel).SelectMapBt();
            selectedLevel = targetLevel;

        }

        // The window is locked on every call, even when no move started.
        win.LockWin();
    }

    public void LetsMoveImmediately()
    {
        // Places the marker on the first path node of the selected level's button.
        transform.position = win.manager.GetMapLevel(selectedLevel).path.pathNodes[0].Pos;
    }
}
