/*
 * Fades a mask image in and out with DOTween: Open resets it to transparent black and tweens to
 * ShowColor over OCCShowDuration, and Close tweens back to transparent and deactivates the object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;



public class DTOCC : MonoBehaviour
{
    //遮罩
    public Image OCC;
    //OCC出现的持续时间
    public float OCCShowDuration = 0.5f;
    //遮罩的显示颜色
    public Color ShowColor = Color.white;

    public void Open()
    {
        //先将OCC遮罩层透明化
        OCC.color = new Color(0, 0, 0, 0);
        this.gameObject.SetActive(true);
        // Stops a pending hide so it cannot deactivate the just-reopened mask.
        StopAllCoroutines();
        StartCoroutine(OCCShow());
    }

    public void Close()
    {
        if (this.gameObject.activeSelf == true)
        {
            StopAllCoroutines();
            StartCoroutine(OCCHide());
        }
    }

    //OCC弹出
    IEnumerator OCCShow()
    {
        if (OCC != null)
        {
            OCC.DOColor(ShowColor, OCCShowDuration);
            yield return new WaitForSeconds(OCCShowDuration);
        }
    }

    //OCC隐藏
    IEnumerator OCCHide()
    {
        if (OCC != null)
        {
            yield return 0;
            OCC.DOColor(new Color(0, 0, 0, 0), OCCShowDuration);
            // Deactivates at half the duration, e.g. after 0.25 s for 0.5, before the fade tween
            // ends.
            yield return new WaitForSeconds(OCCShowDuration * 0.5f);
            this.gameObject.SetActive(false);
        }
    }
}
