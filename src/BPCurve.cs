/*
 * Turns a life value into speed and scale multipliers sampled from two curves, returning 1 when a
 * curve is null or has no keys.
 */
using UnityEngine;
// 时间变化曲线 常用于速度 + 大小

[System.Serializable]
public class BPCurve
{
    public AnimationCurve SpeedCurve;
    public AnimationCurve ScaleScuve;
    [Header("Curvers 速度变化曲线  缩放曲线..")]
    public float CurveLife = 2;

    public float SpeedEdd(float _life)
    {
        if (_life > 1)
            _life = 1;

        if (SpeedCurve != null && SpeedCurve.length >= 1)
        {
            // With CurveLife 2, life is capped at 1 and so samples at most 1/2.01 ≈ 0.4975; the
            // added 0.01 keeps CurveLife 0 from dividing by zero.
            return (SpeedCurve.Evaluate(_life / (CurveLife + 0.01f)));
        }

        return 1;
    }

    public float ScaleEdd(float _life)
    {
        if (_life > 1)
            _life = 1;

        if (ScaleScuve != null && ScaleScuve.length >= 1)
        {
            return (ScaleScuve.Evaluate(_life / (CurveLife + 0.01f)));
        }

        return 1;
    }
}
