/*
 * Grades a running score. ScoreGrads places the score against five ascending thresholds, fills a
 * bar with the progress inside the current band, and raises the grade. Each grade change shows
 * that grade's image, plays its sound and spawns a bonus score popup. Awake stores a static
 * instance for global access.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ScoreGrade : MonoBehaviour
{
    #region 变量引用相关
    //评价状态类型
    public enum EvaState
    {
        ES_None,
        ES_Good,
        ES_Nice,
        ES_Great,
        ES_Super,
        ES_Excellent,
    }
    public int Good;
    public int Nice;
    public int Great;
    public int Super;
    public int Excellent;
    //静态类
    public static ScoreGrade instance;
    //图片集
    public System.Collections.Generic.List<Image> evaImages;
    //评估动画图片
    public Image curEvaluate;
    //填充动画图片
    public BUIComFillEvaluations evaFill;
    //分数预制品
    //category:分数预制品
    public UIScoreTex scoreTex;
    #endregion

    public GameObject obPool;

    public ICSoundEFF[] SE_Evaluates;
    #region 状态切换并且生产对应的分数和动画预制品
    private EvaState state;//状态类型
    #region 成员
    #region 属性状态
    /// <summary>
    /// The setter ignores writes that match the stored state, and CreateTheEvaPrefab records the
    /// new state, so a grade's effects fire once per change, including when the grade drops back.
    /// </summary>
    private EvaState State
    {
        set
        {
            if (state == value)
                return;
            CreateTheEvaPrefab(value);
        }
    }
    #endregion
    #endregion
    #endregion
    #region 创建分数预制品
    private int scoreLast = -1;
    #endregion
    public void Awake()
    {
        instance = this;
        state = EvaState.ES_None;
        curEvaluate.color = Color.clear;
    }
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Thresholds must ascend from Good to Excellent with nonzero gaps. With Good 100 and Nice 200,
    /// a score of 150 fills 0.5 and sets ES_Good. A score exactly equal to a threshold matches no
    /// branch and changes nothing.
    /// </summary>
    public void ScoreGrads(int _ScoreStae)
    {
        if(_ScoreStae<Good)
        {
            // Below Good only the fill changes: 50 of 100 gives 0.5, and the grade is left as it
            // is.
            evaFill.SetFillAmount(1.0f*_ScoreStae/Good);
        }
        if(_ScoreStae>Good && _ScoreStae<Nice)
        {
            evaFill.SetFillAmount(1.0f*(_ScoreStae-Good)/(Nice-Good));
            State = EvaState.ES_Good;
        }
        if (_ScoreStae > Nice && _ScoreStae < Great)
        {
            evaFill.SetFillAmount(1.0f * (_ScoreStae - Nice) / (Great - Nice));
            State = EvaState.ES_Nice;
        }
        if (_ScoreStae > Great && _ScoreStae < Super)
        {
            evaFill.SetFillAmount(1.0f * (_ScoreStae - Great) / (Super - Great));
            State = EvaState.ES_Great;
        }
        if (_ScoreStae > Super && _ScoreStae < Excellent)
        {
            evaFill.SetFillAmount(1.0f * (_ScoreStae - Super) / (Excellent - Super));
            State = EvaState.ES_Super;
        }
        if (_ScoreStae > Excellent)
        {
            // Excellent/999999 is integer division, so with Excellent 500 it is 0 and the value
            // passed is the whole score, for example 600.
            evaFill.SetFillAmount(1.0f * (_ScoreStae - Excellent/999999));
            State = EvaState.ES_Excellent;
        }
    }
    public void CreateTheScorePrefab(int _score, Vector3 _targetPos)
    {
        //创建分数预制品
        UIScoreTex score = GameObject.Instantiate<UIScoreTex>(scoreTex);
        score.text.text = "+" + _score.ToString();
        // The popup is offset down and to the right of the target, then moved under obPool with
        // its local z zeroed.
        score.transform.position = _targetPos + new Vector3(0.5f, -0.5f, 0);
        #region 移入容器
        score.transform.SetParent(this.obPool.transform);
        Vector3 pos = score.transform.localPosition;
        score.transform.localPosition = new Vector3(pos.x, pos.y, 0);
        #endregion
        //得分背景触发
        if (BDScore.instance != null)
        {
            BDScore.instance.SetScore(BDScore.State.None, _score);
        }
    }
    public void CreateTheEvaPrefab(EvaState _state)
    {
        state = _state;
        // The enum ordinal selects the assets: ES_Good (1) uses evaImages[0] and SE_Evaluates[0],
        // so both need five entries in grade order.
        int index = (int)_state;
        //创建评估预制品
        Image evaluate = GameObject.Instantiate<Image>(evaImages[index - 1]);
        //移除填充图
        curEvaluate.sprite = evaluate.sprite;
        curEvaluate.color = Color.white;
        //音效
        ICSoundPlayer.Instance.PlaySound(SE_Evaluates[index - 1]);
        #region 移入容器
        evaluate.transform.SetParent(this.obPool.transform);
        Vector3 pos = evaluate.transform.localPosition;
        evaluate.transform.localPosition = new Vector3(pos.x, pos.y, 0);
        #endregion
        //计算分一个个晋升
        CreateTheScorePrefab((index + 1) * 50, evaluate.transform.position);
        
        
    }
}
