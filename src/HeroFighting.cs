/*
 * Drives the hero selection screen with DOTween. AnStart scales the Cril object in and starts an
 * endless left-right sweep, and HeroShow and HeroShowRest grow or shrink the three hero
 * transforms. UpDateinfoShow copies the public stat fields to their labels, and ReadyMove slides
 * the view down and opens the battle window. Awake stores the instance in the static field, so the
 * last one to wake is the one held there.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class HeroFighting : MonoBehaviour {

    //单例管理
    public static HeroFighting instance;

    //注册住眼用干这个
    public GameObject Cril;

    public Animator HeroAnimator;

    public bool IsTrue;

    public Transform DaoMeiXiong;
    public Transform QIE;
    public Transform XiYi;

    public Text hp;

    public Transform ReadyText;

    public Transform MoveDown;

    //-------------------信息出现
    public Text HpUI;
    public Text ATTsUI;
    public Text PowersUI;

    public float HpShow;
    public float ATTShow;
    public float PowerShow;

    public string HeroNameShow;
    public Text NameUI;
    public ICSoundEFF Mod_Select;

    //用于判断注册住眼用，因为动画中只能运行1次
    public bool StartOne = true;

    public void Awake()
    {
        instance = this;
    }

    void Start () 
    {
        ReadyText.gameObject.SetActive(true);
    }

    //开始弹入
    public void AnStart()
    {
        // MoveLift runs only after the 0.2 s scale-in finishes.
        Cril.transform.DOScale(1,0.2f).OnComplete(MoveLift);
        StartOne = false;
        IsTrue = true;
    }

    public void EndAnim()
    {
        IsTrue = false;
        HeroShowRest();
        ReadyText.DOScale(0,0.1f);
        Cril.gameObject.SetActive(false);
    }

    //左移

    public void MoveLift()
    {
        // MoveLift and MoveRight start each other on completion, sweeping world X between 0.3 and
        // -0.3 over 4 s each way at constant speed.
        Cril.transform.DOMoveX(0.3f,4).OnComplete(MoveRight).SetEase(Ease.Linear); 
    }

    //右移
    public void MoveRight()
    {
        Cril.transform.DOMoveX(-0.3f, 4).OnComplete(MoveLift).SetEase(Ease.Linear);
    }

    //下滑
    public void ReadyMove()
    {
        // The battle window opens only after the 2 s slide to world Y -25 completes and the panel
        // is hidden.
        MoveDown.DOMoveY(-25, 2).OnComplete(() =>
        {
            MoveDown.gameObject.SetActive(false);
            DTRoot.OPEN(EDTWindowType.EDT_CS_Battle);
        });
    }

    //信息出现

    public void UpDateinfoShow()
    {
        HpUI.text = HpShow.ToString();
        ATTsUI.text = ATTShow.ToString();
        // PowerShow is shown with a percent sign appended, so 35 becomes 35%.
        PowersUI.text = PowerShow.ToString() + "%";
        NameUI.text = HeroNameShow;
    }

    //大小出现
    public void HeroShow()
    {
        DaoMeiXiong.DOScale(1, 0.5f);
        XiYi.DOScale(1, 0.5f);
        QIE.DOScale(1, 0.5f);
        if(Mod_Select != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_Select);
        }
    }
    public void HeroShowRest()
    {
        DaoMeiXiong.DOScale(0, 0.5f);
        XiYi.DOScale(0, 0.5f);
        QIE.DOScale(0, 0.5f);
    }
}
