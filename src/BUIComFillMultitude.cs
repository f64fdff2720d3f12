/*
 * Spreads one value in 0..1 across a list of stacked bars. Update eases the shown fillAmount
 * toward curPercent, snapping within 0.001 and firing the completion callback, then SetPercent
 * fills lower bars fully, the bar containing the value partly and higher bars not at all.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 多条相关申请算法
/// 关键是把它们集合在一个类中，然后进行赋值
/// </summary>
[System.Serializable]
public class BUIComFillMultitude : MonoBehaviour
{
	/// <summary>
	/// 进度条集
	/// </summary>
	[SerializeField]
	public List<BUIComFillImage> fillTexs;
	/// <summary>
	/// 当前真实百分比
	/// </summary>
	public float fillAmount;

	public float curPercent;
	/// <summary>
	/// 速率
	/// </summary>
	public float fillRate = 1.0f;

	private System.Action Callback_Complete;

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
        TickLerp();
	}

    private void TickLerp()
    {
        // A target above 1 only triggers FullState; nothing is eased or redrawn.
        if (curPercent > 1.0f)
        {
            FullState();
        }
        else if (fillAmount != curPercent)
        {
            fillAmount = Mathf.Lerp(fillAmount, curPercent, fillRate * Time.deltaTime);
            if (Mathf.Abs(fillAmount - curPercent) < 0.001f)
            {
                fillAmount = curPercent;
                if (Callback_Complete != null)
                {
                    Callback_Complete();
                }
            }
            NormalState();
            SetPercent();
        }
    }

    private void SetPercent()
    {
        int min = 0;
        int max = fillTexs.Count;
        //小于总长度的整黑
        float total = fillTexs.Count;
        // Walking from the top bar down sets min before lower bars are reached. With three bars at
        // 0.5: bar 2 gets 0, bar 1 matches (1/3, 2/3] and gets 0.5*3-1 = 0.5, and bar 0 is below
        // min and gets 1.
        for (int i = fillTexs.Count - 1; i > -1; i--)
        {
            max = i;
            if (max / total < fillAmount && fillAmount <= (max + 1) / total)
            {
                // 在其区间内
                min = i;
                fillTexs[i].SetFillAmount((fillAmount * total) - max);
            }
            else
            {
                // 设置为1或0
                if (i < min)
                {
                    fillTexs[i].SetFillAmount(1);
                }
                else
                {
                    fillTexs[i].SetFillAmount(0);
                }
                continue;
            }
        }
    }

	/// <summary>
	/// 重置填充量
	/// </summary>
	/// <param name="_per">Per.</param>
	public void ResetFillAmount(float _per)
	{
		// Both values match afterwards, so TickLerp skips redrawing until the target changes
		// again.
		curPercent = _per;
		fillAmount = curPercent;
	}

	public void SetFillAmount(float _per)
	{
		curPercent = _per;
	}

	public void SetFillAmount(float _per, System.Action _OnComplete)
	{
		SetFillAmount(_per);
		// Subtracting the delegate from itself empties it, so only _OnComplete remains.
		while (Callback_Complete != null)
		{
			Callback_Complete -= Callback_Complete;
		}
		Callback_Complete = _OnComplete;
	}

	virtual protected void FullState()
	{
		//　一些图片刷新切换的操作
	}

	virtual protected void NormalState()
	{
		// 一些图片刷新切换的操作
	}
}
