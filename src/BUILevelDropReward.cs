using UnityEngine;

/// <summary>
/// BUI关卡掉落奖励.
/// </summary>
/// <remarks>
/// 2020-1-10
/// </remarks>
public class BUILevelDropReward : MonoBehaviour
{
    /// <summary>
    /// 奖励物品数组.
    /// </summary>
    public BUIItemSimple[] ItemSimple;

    #region Monobehaviour function

    protected virtual void Awake()
    {
        // The Awake search replaces any array assigned in the Inspector with the BUIItemSimple
        // components found among the children.
        ItemSimple = GetComponentsInChildren<BUIItemSimple>();
    }

    #endregion
}
