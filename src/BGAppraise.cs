/*
 * Tracks the player's combo and turns it into an appraisal tier. ShowCombo refreshes the combo
 * display when the count changes and picks a tier from the AppraiseOfCombo thresholds. When the
 * tier changes, it pops up the matching UIAppr entry with a DOTween scale-in and adds that tier's
 * AppraiseOfScore value to the level recorder. mCombo and mAppraise hold the last shown values, so
 * repeat calls with an unchanged combo change nothing on screen.
 */
using UnityEngine;
using DG.Tweening;
//游戏评价 系统

public class BGAppraise : MonoBehaviour
{
    public int[] AppraiseOfCombo;

    public BUIComCombo UICombo;
    public BUIComAppraise[] UIAppr;

    public int[] AppraiseOfScore;

    public float AppraiseTo;
    public float AppraiseDuration;
    public Ease APPraisEase;
    protected int mCombo;
    protected BGAppraiseType mAppraise;

    void SetCombo(int _combo)
    {

    }

    void Start()
    {
        if (UICombo != null)
        {
            UICombo.gameObject.SetActive(false);
        }
    }
    public BGAppraiseType ShowCombo(int _combo)
    {
        //设置Combo 是否需要重新显示
        if (mCombo != _combo)
        {
            mCombo = _combo;
            if (UICombo != null)
            {
                UICombo.Show(mCombo);
            }
        }
        //设置 评价类型
        BGAppraiseType ap = BGAppraiseType.atNone;
        //查找评语当前连击范围
        if (AppraiseOfCombo != null && AppraiseOfCombo.Length > 0)
        {
            // The last index whose threshold the combo exceeds wins: with thresholds {0,5,10}, a
            // combo of 7 passes 0 and 5, giving tier 1.
            for (int i = 0; i < AppraiseOfCombo.Length; i++)
            {
                if (_combo > AppraiseOfCombo[i])
                {
                    ap = (BGAppraiseType)i;
                }
            }
        }
        //对比原有评语是否发生变化
        if (mAppraise != ap)
        {
            mAppraise = ap;
            // Index 0 is excluded here and in the score step below, so tier 0 never shows a popup
            // or adds score.
            if (UIAppr != null && UIAppr.Length > 0 && (int)ap > 0 && (int)ap < UIAppr.Length)
            {
                if (UIAppr[(int)ap] != null)
                {
                    UIAppr[(int)ap].Show();

                    UIAppr[(int)ap].transform.localScale = Vector3.zero;
                    UIAppr[(int)ap].transform.DOScale(AppraiseTo, AppraiseDuration).SetEase(APPraisEase);
                    mAppraise = ap;
                }
            }

            //加分
            if (BGCenter.LEVEL != null)
            {
                if (AppraiseOfScore != null && AppraiseOfScore.Length > 0 && (int)ap > 0 && (int)ap < AppraiseOfScore.Length)
                {
                    BGCenter.LEVEL.LevelRecorder.AddScore(AppraiseOfScore[(int)ap]);
                }
            }

        }

        return ap;
    }

}
