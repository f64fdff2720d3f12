using UnityEngine;

/// <summary>
/// Keeps the default desktop and sub-window ids, where 0 means none set.
/// </summary>
public class UIWinMessageCenter : MonoBehaviour
{
    /// <summary>  用于样本游戏客户端显示 </summary>
    public static UIWinMessageCenter instance;

    /// <summary> 默认桌面 </summary>
    private int desktopId = 0;

    /// <summary> 默认子窗口 </summary>
    private int subId = 0;

    /// <summary> 默认桌面 </summary>
    public int DesktopID
    {
        get { return desktopId; }
    }

    /// <summary> 默认子窗口 </summary>
    public int SubwinID
    {
        get { return subId; }
    }

    void Awake()
    {
        // The first instance is kept; later ones do not replace it.
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>  设置默认桌面 </summary>
    public void SetDefaultDesktop(int _desktopId)
    {
        this.desktopId = _desktopId;
    }

    /// <summary>  设置默认子窗口  </summary>
    public void SetDefaultSubWin(int _subId)
    {
        this.subId = _subId;
    }

    /// <summary>  清理默认桌面 </summary>
    public void ClearDefaultDesktop()
    {
        this.SetDefaultDesktop(0);
    }

    /// <summary>  清理默认子窗口 </summary>
    public void ClearDefaultSubWin()
    {
        this.SetDefaultSubWin(0);
    }
}
