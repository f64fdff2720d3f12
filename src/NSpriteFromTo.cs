using UnityEngine;

/// <summary>
/// 【游戏框架】
/// 基于 NSprite
/// 定向对象（实现几点确定 到另一点的 时间轴动画）
/// </summary>
public class NSpriteFromTo : NSprite {

    public Transform LenthObject;//缩放对象 在原点处为长度1  按缩放 设置
    //设置Sprite 到另一点
    public void FromTo(Vector3 _from, Vector3 _to)
    {
        transform.position = _from;
        // Facing _to makes the Z stretch below lie along the line between the two points.
        transform.LookAt(_to);
        float lenth = Vector3.Distance(_from, _to);
        // Z scale equals the distance: 4 units gives 4, 9 gives 9.
        LenthObject.localScale = new Vector3(1, 1, lenth);
    }

}
