/*
 * Starts a DOTween colour tween on a UI Image and attaches an ATImageColor component that records
 * the tween's colour, duration and ease. That component then destroys only itself once the
 * duration has passed. The static AddColorAT overloads are the entry point; the component never
 * drives the tween itself.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ATImageColor : MonoBehaviour
{
    public UnityEngine.Color AColor = UnityEngine.Color.white;
    public float ATime = 1;
    public Ease AEase = Ease.Linear;

    private void Start()
    {
        // Removal is scheduled 0.1 s after the recorded duration. For example, ATime 1 removes the
        // component at about 1.1 s.
        Invoke("KillMe", ATime + 0.1f);
    }

    private void KillMe()
    {
        Destroy(this);
    }

    public static ATImageColor AddColorAT(Image _ower, UnityEngine.Color _color, float _time)
    {
        return AddColorAT(_ower, _color, _time, Ease.Linear);
    }

    public static ATImageColor AddColorAT(Image _ower, UnityEngine.Color _color, float _time, Ease _ease)
    {
        // A null Image gets no tween and no component, and the call returns null.
        if (_ower != null)
        {
            var _at = _ower.gameObject.AddComponent<ATImageColor>();
            _at.AColor = _color;
            _at.ATime = _time;
            _at.AEase = _ease;
            _ower.DOColor(_color, _time).SetEase(_ease);
            return _at;
        }
        return null;
    }
}
