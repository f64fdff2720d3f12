/*
 * Pops up a combo counter. Show zeroes the image and number scales, writes the number and restarts
 * ShowRuner. ShowRuner makes both fully opaque, tilts the object randomly within ±8 degrees and
 * scales both up with DOTween. It then waits ShowTime, fades them out over HideTime, and finally
 * shrinks them to zero and straightens the object. The object stays active after the sequence
 * ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BUIComCombo : MonoBehaviour {

    public Image IMG;
    public Text UIComboNum;
    public float AnimTime = 0.2f;
    public float ShowTime = 1f;
    public float HideTime = 0.5f;
    public float ImageSize = 1f;
    public float NumSize = 1f;
    public Ease NumScaleEase = Ease.InQuad;

    public void Show(int Num)
    {
        if (IMG!=null)
        {
            IMG.transform.localScale = Vector3.zero;
        }
        if (UIComboNum != null)
        {
            UIComboNum.transform.localScale = Vector3.zero;
        }
        gameObject.SetActive(true);
        // ShowRuner sets a real rotation afterwards.
        transform.localRotation = Quaternion.identity;
        if (UIComboNum != null && UIComboNum.text!=Num.ToString())
        {
            UIComboNum.text = Num.ToString();
        }
        // Stopping every coroutine here makes a new combo restart the sequence instead of running
        // alongside an earlier one.
        StopAllCoroutines();
        StartCoroutine(ShowRuner());
    }

    IEnumerator ShowRuner()
    {
        if (IMG!=null)
        {
            // DOKill cancels fades left over from an earlier run before the instant fade to full
            // alpha. SetUpdate(true) lets these tweens run independently of Time.timeScale.
            IMG.DOKill();
            IMG.DOFade(1, 0f).SetUpdate(true);
        }
        if (UIComboNum != null)
        {
            UIComboNum.DOKill();
            UIComboNum.DOFade(1, 0f).SetUpdate(true);
        }
        float tmpRotate = Random.Range(-8f, 8f);
        transform.rotation = Quaternion.Euler(0,0,tmpRotate);
        yield return 1;
        if (IMG!=null)
        {
            // The image scales in half of AnimTime, which is 0.1 s with the default 0.2, while the
            // number uses the full AnimTime and NumScaleEase.
            IMG.transform.DOScale(Vector3.one * ImageSize, AnimTime * 0.5f);
        }
        if (UIComboNum!=null)
        {
            UIComboNum.transform.DOScale(Vector3.one * NumSize, AnimTime).SetEase(NumScaleEase);
        }
        yield return new WaitForSeconds(ShowTime);
        if (IMG != null)
        {
            IMG.DOFade(0, HideTime).SetUpdate(true);
        }
        if (UIComboNum != null)
        {
            UIComboNum.DOFade(0,HideTime).SetUpdate(true);
        }
        yield return new WaitForSeconds(HideTime);
        if (IMG!=null)
        {
            IMG.transform.localScale = Vector3.zero;
        }
        if (UIComboNum !=null)
        {
            UIComboNum.transform.localScale = Vector3.zero;
        }
        transform.localRotation = Quaternion.identity;
        yield return 1;
    }
}
