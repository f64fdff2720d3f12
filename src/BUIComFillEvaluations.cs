/*
 * Evaluation bar that skips the base reset on enable, starting the displayed fill at 0 with target
 * 0.01 while scaling in from 0 over 0.4 s.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BUIComFillEvaluations : BUIComFillSingle
{
	void Awake()
	{
        
    }
    protected override void OnEnable()
    {
        mFillAmount=0f;
        mCurPercent = 0.01f;

        transform.localScale = Vector3.zero;
        transform.DOScale(new Vector3(1f, 1f, 1f), 0.4f);
    }

	// Use this for initialization
	void Start()
	{

	}

	protected override void NormalState()
	{
		base.NormalState();
	}

	protected override void FullState()
	{
		base.FullState();
	}

}
