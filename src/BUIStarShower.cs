/*
 * Star rating display that shows the first StarCount star objects and hides the rest.
 */
using NL.U3D.UI.WindowFram;
using UnityEngine;

/// <summary>
/// 星星显示UI。
/// </summary>
public class BUIStarShower : NIControl
{

    #region Fields

    public float Duration ;  // 星星弹出时间
    public GameObject[] Stars;   // 星星组件

    protected int mStarCount;   // 星星数量
    #endregion






    #region Property

    /// <summary>
    /// 星星个数
    /// </summary>
    public int StarCount
    {
        get { return mStarCount; }
        set { SetStarCount(value); }
    }


    #endregion




    #region Methods



    /// <summary>
    /// 设置星星个数。
    /// </summary>
    /// <param name="_count">The _count.</param>
    protected void SetStarCount(int _count)
    {
        // Counts that are unchanged, negative or above Stars.Length are ignored; for example, 2
        // with three stars activates Stars[0] and Stars[1]. Because mStarCount starts at 0,
        // setting 0 first leaves the stars as placed.
        if (_count != mStarCount && _count <= Stars.Length && _count >= 0)
        {
            mStarCount = _count;
            for (int i = 0; i < Stars.Length; i++)
                Stars[i].SetActive(mStarCount > i);
        }
    }


    #endregion
}
