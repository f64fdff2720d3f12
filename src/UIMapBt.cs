/*
 * Drives one level button on the map. Init does its layout once: it turns the button to point away
 * from the map centre, sets up its path with the opposite rotation and subscribes the window's
 * click handler; on every call it then sets the level id and refreshes. RefreshMapBt reads player
 * progress and picks one of three looks. Finished shows a red flag, the path and earned stars;
 * reached but unfinished shows a black flag, a hidden path, grey stars and the current marker; not
 * reached disables and greys the button. SelectMapBt and DeselectMapBt toggle the highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMapBt : MonoBehaviour
{
    /// <summary>
    /// 等级id
    /// </summary>
    [HideInInspector]
    public BMyLevelInfo levelInfo;

    public BUIMap win;
    public UIMapPath path;

    public Text levelIDTx;
    public int levelID;
    public BUIMapLevelStar rank;
    public Animator ActiveAnim;
    public GameObject SelectImage;
    public Animator animator;
    //判断是否是当前关卡
    public BUIAnim_ContinuousRotate ActiveFlagAnim;
    public Button button;
    public Color32 ActiveClr;
    public Color32 UnactiveClr;

    System.Action CALLBACK_onClick;
    /// <summary>
    /// Guards the one-time orientation and callback subscription in Init; later Init calls only
    /// change levelID, the label and the state.
    /// </summary>
    bool isInited = false;

    void Awake()
    {
        // Falls back to a UIMapPath found on this object or one of its children.
        if (path == null)
        {
            path = GetComponentInChildren<UIMapPath>();
            if (path == null)
            {
                Debug.Log("缺少UILevelPath组件");
            }
        }
    }

    void OnEnable()
    {
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ActiveFinishedButton()
    {
        ActiveButton();
        // animator and button are used without null checks here and in the other state methods, so
        // both must be assigned.
        animator.SetTrigger("RedFlag_Wave");
        if (path != null)
        {
            path.ShowThePath();
        }

        if (ActiveFlagAnim != null)
        {
            ActiveFlagAnim.gameObject.SetActive(false);
        }
    }

    public void ActiveUnfinishedButton()
    {
        ActiveButton();
        animator.SetTrigger("BlackFlag_Wave");
        if (path != null)
        {
            path.HideThePath();
        }
        // ActiveButton has just set the stars from levelInfo; this call greys all three again, so
        // an unfinished level always shows grey stars.
        if (rank != null)
        {
            rank.SetStarCount(false, false, false);
        }

        if (ActiveFlagAnim != null)
        {
            ActiveFlagAnim.gameObject.SetActive(true);
        }
    }

    public void UnactiveButton()
    {
        button.enabled = false;

        animator.SetTrigger("Normal");
        animator.SetTrigger("Disabled");
        animator.SetTrigger("BlackFlag_Wave");
        if (path != null)
        {
            path.HideThePath();
        }

        if (rank != null)
        {
            rank.SetStarCount(false, false, false);
        }
        if (levelIDTx != null)
        {
            levelIDTx.color = UnactiveClr;

        }

        if (ActiveFlagAnim != null)
        {
            ActiveFlagAnim.gameObject.SetActive(false);
        }
    }

    void ActiveButton()
    {
        button.enabled = true;
        animator.SetTrigger("Normal");
        if (levelInfo != null && rank!=null)
        {
            // Star tints follow the same three flags as the info panel's evaluation marks.
            rank.SetStarCount(levelInfo.AllKillEnemy,levelInfo.TreasureEnemy,levelInfo.Perfect);
        }
        if (levelIDTx != null)
        {
            levelIDTx.color = ActiveClr;
        }
    }

    public void Init(int _levelID, BUIMap _win)
    {
        if (!isInited)
        {
            RectTransform _rectTrans = this.transform as RectTransform;
            if (_rectTrans != null && _win != null)
            {
                // Offset from the rotated map's centre point. Assigning it to up turns the button
                // so its top faces away from the centre.
                var _angleDir = _rectTrans.anchoredPosition - _win.manager.rotatedMap.ctrPoint;
                var direction = _angleDir.normalized;
                _rectTrans.up = _angleDir;

                if (path == null)
                {
                    path = GetComponentInChildren<UIMapPath>();
                }
                // The path receives the negated rotation so it can undo the button's turn. A
                // UIMapPath must exist by this point.
                path.Init(_win, this, -_rectTrans.localRotation.eulerAngles);
                // Subscribed only once because of isInited; Clear removes it again on destroy.
                CALLBACK_onClick += _win.onClickMapBt;
            }
            isInited = true;
        }

        levelID = _levelID;

        if (levelIDTx != null)
            levelIDTx.text = levelID.ToString();
        win = _win;


        RefreshMapBt();
    }

    public void RefreshMapBt()
    {
        // levelInfo is read before the contain check, and the state branch uses it only when
        // IsContainMyLevelInfo is true.
        levelInfo = BBase.MY.MyMap.GetMyLevelInfo(levelID);

        if (BBase.MY.MyMap.IsContainMyLevelInfo(levelID))
        {
            if (levelInfo.LevelState == EMyLevelState.lsFinish)
            {
                ActiveFinishedButton();
            }
            else
            {
                ActiveUnfinishedButton();
            }
        }
        else
        {
            UnactiveButton();
        }
    }

    public void OnClick()
    {
    }
    public void SelectMapBt()
    {
        if (ActiveAnim != null && !ActiveAnim.gameObject.activeInHierarchy)
        {
            ActiveAnim.gameObject.SetActive(true);
        }
        if (SelectImage != null)
        {
            SelectImage.gameObject.SetActive(true);
        }
        if (levelIDTx != null)
        {
            // A selected button shows a white number; DeselectMapBt sets it back to ActiveClr.
            levelIDTx.color = Color.white;
        }
    }

    public void DeselectMapBt()
    {
        if (ActiveAnim != null && ActiveAnim.gameObject.activeInHierarchy)
        {
            ActiveAnim.gameObject.SetActive(false);
        }
        if (SelectImage != null)
        {
            SelectImage.gameObject.SetActive(false);
        }
        if (levelIDTx != null)
        {
            levelIDTx.color = ActiveClr;
        }
    }

    public void OnDestroy()
    {
        Clear();
    }

    private void Clear()
    {
        // Removing a delegate from itself leaves null, so one pass drops every subscriber and the
        // loop ends.
        while (CALLBACK_onClick != null)
            CALLBACK_onClick -= CALLBACK_onClick;
    }

}
