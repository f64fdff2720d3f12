/*
 * HP bar that scales in on enable, aims at the current hero's HPPercent when a hero exists, and
 * from Start onward follows HP changes through the hero's callback.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BUIComFillHp : BUIComFillSingle
{
	void Awake()
	{
		Init();
	}

    protected override void OnEnable()
    {
        // This runs after Awake and sets both values to InitFillAmount, so the bar starts there
        // before the hero's HP becomes the target.
        base.OnEnable();
        if (BBase.MY.NowMyRole != null && BBase.MY.NowMyRole.NowFighter != null && BBase.MY.NowMyRole.NowFighter.Hero != null)
        {
            SetFillAmount(BBase.MY.NowMyRole.NowFighter.Hero.HPPercent);
        }
        transform.localScale = Vector3.zero;
        transform.DOScale(new Vector3(1f, 1f, 1f), 0.4f);
    }
	// Use this for initialization
	void Start()
	{
		// HP初始化
		BMyFighter mf = BBase.MY.NowMyRole.NowFighter;
		if (mf != null)
		{
			BUHero h = mf.Hero;
			if (h != null)
			{
				// += adds to any handlers already attached.
				h.CALLBACK_onChangeHP += SetFillAmount;
			}
		}
	}

	public void Init()
	{
		mFillAmount = 1f;
		mCurPercent = 0.99f;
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
