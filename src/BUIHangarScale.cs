/*
 * Plays a one-shot pulse on a UI image. The image rests invisible at its start scale. Each
 * PlayScaleAnim call makes it opaque white, then after DelayTime fades it to transparent while
 * growing it to EndScaleValue over DurationTime. With the defaults that is 1 to 1.2 in 0.3 s.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 异常节点大小动画
/// </summary>
public class BUIHangarScale : MonoBehaviour {
    public Image EffectImg;                     //动画贴图

    public float DelayTime;                     //动画延迟时间

    public float StartScaleValue = 1f;          //开始动画大小
    public float EndScaleValue = 1.2f;          //结束动画大小
    public float DurationTime = 0.3f;           //动画持续时间

	void Start () 
    {
        // Overwrites any inspector-assigned EffectImg with the Image on this object, so
        // PlayScaleAnim needs Start to have run first.
        EffectImg = GetComponent<Image>();
        InitAnim();
	}

    //播放动画
    public void PlayScaleAnim()
    {
        EffectImg.transform.localScale = new Vector3(StartScaleValue, StartScaleValue, StartScaleValue);
        EffectImg.color = Color.white;

        EffectImg.DOColor(new Color(1, 1, 1, 0), DurationTime).SetDelay(DelayTime).SetEase(Ease.Linear);
        EffectImg.transform.DOScale(EndScaleValue, DurationTime).SetDelay(DelayTime);
    }

    //初始化动画
    private void InitAnim()
    {
        EffectImg.transform.localScale = new Vector3(StartScaleValue, StartScaleValue, StartScaleValue);
        EffectImg.color = new Color (1, 1, 1, 0);
    }

}
