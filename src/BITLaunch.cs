/*
 * Every Duration seconds, launches a random number of BITBall copies. Each ball starts at a random
 * point inside From and is aimed at a random point inside To; both boxes are in this object's
 * local space with z set to 0. A coroutine spawns the balls one every 0.1 seconds, so one burst is
 * spread over time while Update keeps counting toward the next burst.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class BITLaunch : MonoBehaviour
{
    public float Z;

    public int Duration;

    public int MaxCount;

    public Bounds From, To;

    public Vector2 ToLT, TORB;

    public BITBall[] Mods;

    public GameObject Mod_Bomb;


    private float _last;

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(From.center + transform.position, From.size);

        Gizmos.color = Color.blue;
        Gizmos.DrawWireCube(To.center + transform.position, To.size);

    }

    private void Start()
    {
        _last = Time.time;

    }
    private void Update()
    {
        // Duration is an int, so bursts are at least whole seconds apart.
        if (Time.time - _last < Duration)
        {
            return;        
        }
        // The integer overload of Random.Range excludes its upper bound, so MaxCount 4 yields 0 to
        // 3 balls. A draw of 0 skips the burst, but the timer still restarts.
        int n = UnityEngine.Random.Range(0, MaxCount);
        if (n > 0)
        {
            StartCoroutine(MissileRunner(n));
        }
        _last = Time.time;
    }

    IEnumerator MissileRunner(int C)
    {
        for (int i = 0; i < C; i++)
        {
            // Mods must not be empty: Random.Range(0, 0) returns 0, and indexing an empty array
            // throws.
            int n = UnityEngine.Random.Range(0, Mods.Length);
            Vector3 _from = new Vector3(UnityEngine.Random.Range(From.min.x, From.max.x), UnityEngine.Random.Range(From.min.y, From.max.y), 0);
            Vector3 _to = new Vector3(UnityEngine.Random.Range(To.min.x, To.max.x), UnityEngine.Random.Range(To.min.y, To.max.y), 0);
            BITBall ball = Instantiate<BITBall>(Mods[n]);   
            ball.transform.SetParent( transform);
            ball.transform.localPosition = _from;
            // Dest is set right after Instantiate and before the ball's Start runs, so the tween
            // started in Start already reads this target.
            ball.Dest = _to;

            yield return new WaitForSeconds(0.1f);
        }
    }

}
