/*
 * Starts the object at scale From and, every LoopDuration seconds, with 19 chances in 99
 * (Random.Range(1, 100) yields 1 to 99), tweens it to End and back once with DOTween.
 */
using UnityEngine;
using DG.Tweening;

public class BPPunch_Scale : MonoBehaviour {

    public float From = 0;
    public float End = 0;
    public float Duration = 1.0f;
    public float LoopDuration = 5f;
    private void Awake()
    {
       transform.localScale = From * Vector3.one;
    }
    void Start () {
        Invoke ("DOScale", LoopDuration);

    }
    void DOScale(){
        if (Random.Range (1, 100) > 80) {
            transform.DOScale (End, Duration).SetLoops (2, DG.Tweening.LoopType.Yoyo).SetEase (DG.Tweening.Ease.InCirc);
        }

        
        Invoke("DOScale", LoopDuration);
    }
    
}
