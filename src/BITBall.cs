/*
 * Flies its GameObject toward Dest with DOTween and replaces it with a Mod_Bomb copy at a random
 * moment.
 */
using System;

using UnityEngine;

using DG.Tweening;

public class BITBall : MonoBehaviour
{
    public Vector3 Dest;

    public GameObject Mod_Bomb;

    public float Duration = 3.0f;

    private void Start()
    {
        // The move takes 0.9 to 1.2 times Duration, but End fires after 0.6 to 1.0 times Duration.
        // Unless the two draws overlap, the ball is destroyed before it arrives.
        gameObject.transform.DOLocalMove(Dest, UnityEngine.Random.Range(0.9f, 1.2f) * Duration, false).SetEase(Ease.InQuad);
        Invoke("End", UnityEngine.Random.Range(0.6f, 1.0f) * Duration);
    }

    void End()
    {
        if (null != Mod_Bomb)
        {
            // The bomb is placed under the same parent and at the ball's world position at that
            // moment.
            GameObject obj = Instantiate<GameObject>(Mod_Bomb);
            obj.transform.SetParent(gameObject.transform.parent);
            obj.transform.position = gameObject.transform.position;
        }
        Destroy(gameObject);
    }
}
