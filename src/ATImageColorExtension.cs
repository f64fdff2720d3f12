// Lets an Image start an ATImageColor tween as image.AddColorAT(color, time).
using UnityEngine;
using UnityEngine.UI;

public static class ATImageColorExtension
{
    public static ATImageColor AddColorAT(this Image _ower, Color _color, float _time)
    {
        return ATImageColor.AddColorAT(_ower, _color, _time);
    }
}
