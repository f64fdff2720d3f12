/*
 * Shows this object for one second. Show plays an optional sound, activates the object and
 * restarts the hide coroutine. A repeated call cancels the pending hide, so the full second starts
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BUIComAppraise : MonoBehaviour
{
    public ICSoundEFF Mod_SE_Normal;
    protected Coroutine mShowRuner;
    public void Show()
    {
        if (Mod_SE_Normal != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Normal);
        }
        gameObject.SetActive(true);
        if (mShowRuner != null)
        {
            StopCoroutine(mShowRuner);
        }
        mShowRuner = StartCoroutine(Showruner());
    }
    IEnumerator Showruner()
    {
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);
    }
}
