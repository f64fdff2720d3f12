/*
 * Shows one currency icon with its number display. SetCount moves the number to a new value and,
 * when it rose, pulses the icon once per unit gained through the CurrencyAnim coroutine.
 * ResetCount passes the value to the display's ResetNum without starting any pulse.
 */
using DG.Tweening;
using NL;
using NL.U3D.UI.WindowFram;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 资源物件
/// </summary>
public class BUIModCurrencyItem : MonoBehaviour {

    public Image CurrencyItemImg;
    public BUIRockNum_Text CurrencyItemTx;

    public int Count
    {
        get
        {
            int tmpCount = 0;
            if (CurrencyItemTx != null)
            {
                // Reads the number back from the displayed text with int.Parse, so that text must
                // be a plain integer. Without a text component it returns 0.
                tmpCount = int.Parse(CurrencyItemTx.UIText.text);
            }
            return tmpCount;
        }

    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void StartCurrencyAnim(int _Count)
    {
        // Without an icon there is nothing to pulse, so no coroutine starts.
        if (CurrencyItemImg == null)
            return;

        StartCoroutine(CurrencyAnim(_Count));
    }

    /// <summary>
    /// Each pass first snaps the icon back to unit scale and opaque white. It then starts a 0.15 s
    /// linear scale-up to 1.1 and a fade to transparent white, and waits 0.1 s, so consecutive
    /// pulses overlap.
    /// </summary>
    IEnumerator CurrencyAnim(int _Count)
    {
        int tmpAnimCount = _Count;
        while (tmpAnimCount > 0)
        {
            CurrencyItemImg.transform.DOScale(1.1f, 0.15f).SetEase(Ease.Linear).OnStart(
                () =>
                {
                    CurrencyItemImg.transform.localScale = Vector3.one;
                }).OnComplete(
                () =>
                {
                });
            CurrencyItemImg.DOColor(new Color(1.0f, 1.0f, 1.0f, 0.0f), 0.15f).SetEase(Ease.Linear).OnStart(
                () =>
                {
                    CurrencyItemImg.color = Color.white;
                }).OnComplete(
                () =>
                {
                    // Colour is restored to opaque white when each fade ends, so the icon does not
                    // stay invisible after the last pulse.
                    CurrencyItemImg.color = Color.white;
                });
            
            yield return new WaitForSeconds(0.1f);

            tmpAnimCount--;
        }

         yield return 0;
    }
    //设置资源数量
    public void SetCount(int _Count)
    {
        // The gap is the new value minus the current Num. Going from 40 to 43 gives three pulses,
        // while a drop or no change gives none.
        int tmpCountGap = _Count - CurrencyItemTx.Num;
        if (CurrencyItemTx != null)
        {
            CurrencyItemTx.Num = _Count;
        }
        if (tmpCountGap > 0)
            StartCurrencyAnim(tmpCountGap);
    }
    /// <summary>
    /// 重置资源数量
    /// </summary>
    /// <param name="_Count"></param>
    public void ResetCount(int _Count)
    {
        if (CurrencyItemTx != null)
        {
            CurrencyItemTx.ResetNum(_Count);
        }

    }
}
