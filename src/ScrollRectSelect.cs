/*
 * Steps a horizontal ScrollRect page by page, wrapping at both ends. Start gives each child of
 * contectRt one stop between 0 and 1. The left and right handlers move curPage and set the
 * normalized position to that page's stop.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectSelect : MonoBehaviour
{
    public RectTransform contectRt;

    private ScrollRect sr;

    /// <summary> 每页归于的位置 </summary>
    private float[] planePageArr; 
    /// <summary> 每份占比 </summary>
    private float unit;
    /// <summary> 滚动被分割的数量 </summary>
    private int scrollPart;
    /// <summary> 滚动总页数 </summary>
    private int countPage;
    /// <summary> 当前页 </summary>
    private int curPage;

    void Start()
    {
        sr = GetComponent<ScrollRect>();

        // 页面整合
        InitPlanePage();
    }

    /// <summary>
    /// 每页归于的位置，水平滑动为指向左右，从左向右为0 - 1
    /// </summary>
    void InitPlanePage()
    {
        // 计算页面数
        countPage = this.contectRt.transform.childCount;
        planePageArr = new float[countPage];

        scrollPart = countPage - 1;
        // With 5 children, scrollPart is 4 and unit is 0.25, so the stops are 0, 0.25, 0.5, 0.75
        // and 1.
        unit = 1.0f / (scrollPart);

        for (int i = 0; i < countPage; i++)
        {
            planePageArr[i] = i * unit;
        }
    }

    public void ClickScrollLeft()
    {
        // Stepping left from page 0 wraps to the last page, scrollPart, and stepping right past it
        // wraps back to 0.
        if (--curPage < 0)
        {
            curPage = scrollPart;
        }

        JumpCurPage();
    }

    public void ClickScrollRight()
    {
        if (++curPage > scrollPart)
        {
            curPage = 0;
        }

        JumpCurPage();
    }

    void JumpCurPage()
    {
        this.sr.horizontalNormalizedPosition = planePageArr[curPage];
    }
}
