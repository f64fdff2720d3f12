/*
 * Combat loading screen built on BALoader: on enable it shows the loading animation and a random
 * tip, each frame cycles dots on the loading text, and its state hooks swap the loading text for
 * the press-button image when waiting, then hide the animation and comic background when jumping.
 * In the wait state a left mouse click calls OnContinue, which sets BAScense.Instance's enter
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;


public class BALoaderToCombat : BALoader
{
    //是否随机选择BG
    public bool RandomBG = false;
    //loading动画
    public GameObject LoadingAnim;
    //随机到的背景
    public BALoader_Comics BGComics;
    //旋转图标
    public Loding_ToFight RotateIcon;
    //Loading字样
    public Text LoadingTx;
    //Tips文本
    public Text Tip;
    //按任意键继续
    public Image PressAnyButton;

    private float mTickTime = 0;



    protected override void OnEnable()
    {
        base.OnEnable();
        // Returns before the tip is set when either reference is missing; an empty comic array
        // only logs, and the animation is activated either way.
        if (LoadingAnim == null || BGComics == null)
        {
            Debug.LogError("加载界面有问题,地球未挂、漫画未挂");
            return;
        }

        if (BGComics.ComiceArray.Length == 0)
        {
            Debug.LogError("漫画界面未添加图片");
            //更改其为地球运动
            LoadingAnim.SetActive(true);
        }


        LoadingAnim.SetActive(true);
        Tip.text = BBase.BTIPS.GetRandomTips();

    }

    protected override void Update()
    {
        base.Update();

        TickLoading();
        //按鼠标左键继续
        if (LoaderState == BALoaderState.lsWaitJump)
        {
            if (Input.GetMouseButtonDown(0))
            {
                OnContinue();
            }
        }
    }
    //Loading动态改变
    void TickLoading()
    {
        // Cycle of about one second: 0 to 0.1 no dots, to 0.3 one, to 0.5 two, to 1 three; at 1 or
        // more the counter resets and the text stays at three dots for that frame.
        if (mTickTime < 0.1)
        {
            LoadingTx.text = "载入中";
        }
        else if (mTickTime < 0.3)
        {
            LoadingTx.text = "载入中.";
        }
        else if (mTickTime < 0.5)
        {
            LoadingTx.text = "载入中..";
        }
        else if (mTickTime < 1f)
        {
            LoadingTx.text = "载入中...";
        }
        else
        { mTickTime = 0; }
        mTickTime += Time.deltaTime;
    }


    //锁住游戏
    void LockInput()
    {

    }

    //解锁游戏
    void UnlockInput()
    {

    }

    public void OnContinue()
    {
        BAScense.Instance.SetIsEnter(true);
    }

    public override void HideButton()
    {
        base.HideButton();
        LoadingTx.gameObject.SetActive(true);
    }

    public override void ShowButton()
    {
        base.ShowButton();
        LoadingTx.gameObject.SetActive(false);
    }

    protected override void TurnNone()
    {
        base.TurnNone();
    }

    /// <summary>
    /// Has no body and no base call, so BALoader's Init does not run for this loader.
    /// </summary>
    protected override void Init()
    {
    }


    protected override void TurnLoadingState()
    {
        base.TurnLoadingState();
        if (LoadingTx != null)
        {
            LoadingTx.gameObject.SetActive(true);
        }

        if (PressAnyButton != null)
        {
            PressAnyButton.gameObject.SetActive(false);
        }


    }

    protected override void TurnWaitJumpState()
    {
        base.TurnWaitJumpState();
        if (LoadingTx != null)
        {
            LoadingTx.gameObject.SetActive(false);
        }

        if (PressAnyButton != null)
        {
            PressAnyButton.gameObject.SetActive(true);
        }


    }

    protected override void TurnJumpingState()
    {
        base.TurnJumpingState();

        // The icon's tween is stopped before its parent is deactivated, and only when the
        // animation is active.
        if (LoadingAnim.activeInHierarchy)
        {
            if (RotateIcon != null)
            {
                RotateIcon.KillDOTWEEN();
            }
            LoadingAnim.SetActive(false);
        }

        if (BGComics.gameObject.activeInHierarchy)
        {

            BGComics.gameObject.SetActive(false);
        }

    }
}
