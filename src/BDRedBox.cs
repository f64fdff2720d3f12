/*
 * Fades the attached Image to opaque white over AppearSpeed seconds with linear easing, then the
 * completion callback fades it back to transparent over disappearSpeed seconds.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class BDRedBox : MonoBehaviour
{
    public Image img;

    //颜色变化速度
    public float AppearSpeed;
    public float disappearSpeed;
    // Use this for initialization
    public void Start()
    {
        img = GetComponent<Image>();
    }

    public void ChangeColor()
    {
        img.DOColor(new Color(1f, 1f, 1f, 1f), AppearSpeed).SetEase(Ease.Linear).OnComplete(ChangeColorBack);
    }

    private void ChangeColorBack()
    {
        img.DOColor(new Color(1f, 1f, 1f, 0f), disappearSpeed).SetEase(Ease.Linear);
    }
}
