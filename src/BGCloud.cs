/*
 * Plays a two-part cloud transition with DOTween tweens and coroutines. ShowIn recentres the
 * object and slides Left in from x -7 and Right in from x +7 to the origin over D seconds, while
 * Inner fades BG from From to End. Each side then bobs endlessly. ShowOut kills those tweens,
 * slides the sides back out and fades BG back, and Outer finally parks the object at (99,99,99)
 * until the next ShowIn.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class BGCloud : MonoBehaviour
{
    public Transform Left;
    public Transform Right;
    public SpriteRenderer BG;
    public Color From;
    public Color End;
    public float D = 3f;

    public void Awake()
    {
    }

    public void ShowIn()
    {
        // Stops a running Outer, so it cannot park the object away after this ShowIn has recentred
        // it.
        StopAllCoroutines();
        transform.localPosition = Vector3.zero;

        if(Left)
        {
            Left.localPosition = new Vector3(-7f,0f,0f);
            Left.DOLocalMove(Vector3.zero, D).SetEase(Ease.Linear).OnComplete(OnLeft);
        }

        if (Right)
        {
            Right.localPosition = new Vector3(7f, 0f, 0f);
            Right.DOLocalMove(Vector3.zero, D).SetEase(Ease.Linear).OnComplete(OnRight);
        }

        StartCoroutine(Inner());
    }

    void OnLeft()
    {
        // After the slide-in, this side yoyos between the origin and one unit right; with D = 3
        // each leg lasts from 2.5 to 5 seconds.
        Left.DOLocalMove(Vector3.right, D / Random.Range(0.6f, 1.2f), false).SetLoops(-1, LoopType.Yoyo);
    }

    void OnRight()
    {
        Right.DOLocalMove(Vector3.right, D / Random.Range(0.6f, 1.2f), false).SetLoops(-1, LoopType.Yoyo);
    }

    public void ShowOut()
    {
        StopAllCoroutines();
        if (Left != null)
        {
            // The endless yoyo is killed first so it does not fight the slide-out tween.
            Left.DOKill();
            Left.localPosition = new Vector3(0f, 0f, 0f);
            Left.DOLocalMove(new Vector3(-7f,0f,0f), D).SetEase(Ease.Linear);
        }
        if (Right != null)
        {
            Right.DOKill();
            Right.localPosition = new Vector3(0f, 0f, 0f);
            Right.DOLocalMove(new Vector3(7f, 0f, 0f), D).SetEase(Ease.Linear);
        }

        StartCoroutine(Outer());
    }

    IEnumerator Inner()
    {
        BG.color = new Color32(255,255,255,0);
        if (BG != null)
        {
            BG.color = From;
            float _begin = Time.time;
            while(Time.time - _begin < D)
            {
                // The fade fraction is elapsed time over D; with D = 3, one second in gives a
                // colour a third of the way to End.
                Color C = Color.Lerp(From, End, (Time.time - _begin) / D);
                BG.color = C;
                yield return 1;
            }
        }
        yield return 1;
    }

    IEnumerator Outer()
    {
        if (BG != null)
        {
            BG.color = End;
            float _begin = Time.time;
            while (Time.time - _begin < D)
            {
                Color C = Color.Lerp(End, From, (Time.time - _begin) / D);
                BG.color = C;
                yield return 1;
            }
        }
        transform.localPosition = Vector3.one * 99f;
        yield return 1;
    }
}
