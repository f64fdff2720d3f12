/*
 * Queues broadcast messages and releases at most one per Duration seconds, spawning a board prefab
 * under BoradRoot for each, or logging the text when no prefab is set.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class BUIBoardCast : MonoBehaviour
{
    public float Duration = 5f;
    public Transform BoradRoot;
    public BUIComBorad Mod_Borad;

    protected List<ICMessageInfo> MMPool = new List<ICMessageInfo>();

    private float __last = 0.0f;

    public void ShowBorad(ICMessageInfo _mm)
    {
        MMPool.Add(_mm);
    }

    private void FixedUpdate()
    {
        // __last advances even when the queue is empty, so a message queued just after a check can
        // wait up to Duration, nearly 5 s by default.
        if (Time.time - __last > Duration)
        {
            __last = Time.time;
            if (MMPool.Count > 0)
            {
                BoradRun(MMPool[0]);
                MMPool.RemoveAt(0);
            }
        }
    }

    private void BoradRun(ICMessageInfo _mm)
    {
        if (Mod_Borad == null)
        {
            Debug.Log(_mm.Content);
            return;
        }
        BUIComBorad _newBorad = GameObject.Instantiate(Mod_Borad) as BUIComBorad;
        _newBorad.transform.SetParent(BoradRoot);
		_newBorad.transform.localScale = Vector3.one;
        _newBorad.transform.localPosition = Vector3.zero;
        _newBorad.ShowBorad(_mm.Time, _mm.Content);
    }
}
