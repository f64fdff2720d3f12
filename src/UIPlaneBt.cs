/*
 * A button for choosing a plane. Init binds it to a plane id, icon and refresh callback and
 * enables it; Disable shows it as locked. UpdateInfo compares its plane with the role's current
 * fighter. It slides the plane model out upward if the plane is not selected, or in from below if
 * it is, and updates the level text. isLockBt blocks clicks and new slides while a 0.6 s move
 * runs. OnClick makes this plane the current fighter and calls the callback.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIPlaneBt : MonoBehaviour
{
    public Image icon;
    public Transform plane;
    public Text planeLevel;
    public Button button;
    public Animator animatorBt;
    public GameObject selectedEffect;

    private int planeId;
    private System.Action updateInfo;
    private bool isLockBt;
    private bool isActive;
    private bool isInited;

    public bool IsActive
    {
        get { return isActive; }
    }

    void Awake()
    {
    }

    void OnEnable()
    {
    }

    public void OnDisable()
    {
        // Clearing isInited makes the next selection after re-enabling show the selection effect
        // with a short delay rather than at once.
        isInited = false;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void PlaneMoveOut()
    {
        // A move asked for while one is still running is dropped, for example a second UpdateInfo
        // within 0.6 s.
        if (isLockBt || plane == null)
        {
            return;
        }

        isLockBt = true;

        Vector3 pos = plane.localPosition;
        // Starting from -2, the resting y that PlaneMoveIn ends at, keeps the exit path the same
        // length each time.
        pos.y = -2f;
        plane.localPosition = pos;

        plane.DOLocalMoveY(1150f, 0.6f).SetEase(Ease.Linear).OnComplete(() =>
        {
            plane.gameObject.SetActive(false);
            isLockBt = false;
        });
    }

    public void PlaneMoveIn() 
    {
        if (isLockBt || plane == null)
        {
            return;
        }

        isLockBt = true;

        Vector3 pos = plane.localPosition;
        // The plane enters from y -1800 and is activated just before the tween, after being hidden
        // at the end of PlaneMoveOut.
        pos.y = -1800f;
        plane.localPosition = pos;

        plane.gameObject.SetActive(true);

        plane.DOLocalMoveY(-2f, 0.6f).SetEase(Ease.Linear).OnComplete(() =>
        {
            isLockBt = false;
        });
    }

    public void UpdateInfo()
    {
        BMyFighter nowFighter = BBase.MY.NowMyRole.NowFighter;

        if (nowFighter == null)
        {
            return;
        }

        if (planeId != nowFighter.PlaneID)
        {
            if (selectedEffect != null)
            {
                selectedEffect.SetActive(false);
            }
            PlaneMoveOut();
        }
        else
        {
            PlaneMoveIn();

            // The first selection after enable delays the effect by 0.1 s through InitDelay; later
            // selections show it at once.
            if (!isInited)
            {
                Invoke("InitDelay", 0.1f);
                isInited = true;
            }
            else
            {
                if (selectedEffect != null)
                {
                    selectedEffect.SetActive(true);
                }
            }

        }

        // The level comes from this button's own plane, whether or not it is selected.
        string lv = string.Format("LV {0}", BBase.MY.NowMyRole.GetMyFighter(planeId).GetPlaneLevel());
        planeLevel.text = lv;
    }

    public void Disable()
    {
        isActive = false;
        animatorBt.enabled = false;
        button.enabled = false;
        planeLevel.text = "未解锁";
    }

    public void Init(int _planeId, Sprite _icon, System.Action _upDateInfo)
    {
        planeId = _planeId;

        if (_icon != null && icon != null)
        {
            icon.sprite = _icon;
        }

        updateInfo = _upDateInfo;

        isActive = true;
        animatorBt.enabled = true;
        button.enabled = true;
    }


    public void OnClick()
    {
        if (isLockBt)
        {
            return;
        }

        // Clicking the plane that is already selected does nothing, and the callback is not
        // called.
        if (planeId != BBase.MY.NowMyRole.NowFighter.PlaneID)
        {
            BMyFighter fighter = BBase.MY.NowMyRole.GetMyFighter(planeId);

            if (fighter != null)
            {
                BBase.MY.NowMyRole.NowFighter = fighter;
            }
            else
            {
                Debug.LogError("该角色不存在该飞机");
            }

            // The callback runs even when this role has no fighter for planeId; the selection then
            // stays unchanged.
            updateInfo.Invoke();
        }
    }

    void InitDelay()
    {
        if (selectedEffect != null)
        {
            selectedEffect.SetActive(true);
        }


    }
}
