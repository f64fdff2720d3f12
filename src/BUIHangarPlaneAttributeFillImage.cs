/*
 * Wraps one attribute bar: sets its BUIComFillSingle value and, on request, spawns a copy of
 * Mod_Eff that grows across the bar's new length, then fades out and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class BUIHangarPlaneAttributeFillImage : MonoBehaviour {
    public BUIComFillSingle FillImage = null;
    public Image Mod_Eff = null;
    public float SizeDuration;
    public float ColorDuration;
    public Ease SizeEaseType = Ease.Linear;
    public Ease ColorEastType = Ease.Linear;

    public void SetFillAmount(float _per , bool IsEff = false)
    {
        // Does nothing when FillImage is unassigned. The effect is spawned before the new value is
        // applied, and only when IsEff is true and FillImage.IsFillAmount accepts _per.
        if(FillImage == null)
        {
            return;
        }
        else
        {
            //创建特效
            if(IsEff && FillImage.IsFillAmount(_per))
            {
                CreateEff(_per);
            }
            FillImage.SetFillAmount(_per);
        }
    }

    public void CreateEff(float _per)
    {
        // The effect is sized from the fill's own width: a 300-wide bar with _per 0.4 grows the
        // effect to 120 over SizeDuration.
        var tmpRect = FillImage.transform as RectTransform;
        var tmpStartPos = tmpRect.anchoredPosition;
        var tmpEndPos = tmpRect.anchoredPosition + new Vector2(tmpRect.sizeDelta.x * _per, 0);
        // Mod_Eff must be assigned. The clone is activated, parented under this object and reset
        // in rotation and scale, then placed at the fill's anchored position.
        var tmpEff = Instantiate(Mod_Eff) as Image;
        if (tmpEff != null)
        {
            if (!tmpEff.gameObject.activeInHierarchy)
            {
                tmpEff.gameObject.SetActive(true);
            }
            var mTmpRect = tmpEff.transform as RectTransform;
            mTmpRect.SetParent(transform);
            mTmpRect.localEulerAngles = Vector3.zero;
            mTmpRect.localScale = Vector3.one;
            mTmpRect.localPosition = tmpStartPos;

            mTmpRect.DOSizeDelta(new Vector2(tmpRect.sizeDelta.x * _per, mTmpRect.sizeDelta.y), SizeDuration).SetEase(SizeEaseType).OnComplete(()=> {
                // The fade runs only after the size tween completes, taking alpha to zero over
                // ColorDuration before the clone is destroyed.
                tmpEff.DOColor(new Color(1, 1, 1, 0), ColorDuration).SetEase(ColorEastType).OnComplete(() => {
                    Destroy(tmpEff.gameObject);
                });
            });
        }
    }
}
