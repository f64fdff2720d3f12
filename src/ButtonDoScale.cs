/*
 * Shrinks the object to 0.8 over 0.5 s on press and restores 1 over 1 s on release, using unscaled
 * time so it animates even when Time.timeScale is 0.
 */
using UnityEngine;
using DG.Tweening;

public class ButtonDoScale : MonoBehaviour
{
    public Transform ButtonScale;

    // Use this for initialization
    void Start()
    {
        ButtonScale = GetComponent<Transform>();
    }

    public void BuuttonDown()
    {
        ButtonScale.DOScale(0.8f, 0.5f).SetUpdate(true);
    }

    public void BuutonUp()
    {
        ButtonScale.DOScale(1f, 1f).SetUpdate(true);
    }
}
