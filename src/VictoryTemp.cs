/*
 * Victory desktop. On enable it shows the current level number from BMap. The hangar and continue
 * handlers both post the same button-click message through Root, carrying the window id they are
 * given.
 */
using UnityEngine;
using System.Collections.Generic;
using NL.U3D.UI.WindowFram;
using UnityEngine.UI;

public class VictoryTemp : DeskTop
{
    /// <summary> 按钮点击消息 </summary>
    private const int MSG_ID_BUTTON_CLICK = 150994945;

    public UIItemGrid rewardGrid;
    public BUIMapLevelStar rank;
    /// <summary>  关卡  </summary>
    public Text level;
    public DeskTop par;

    protected override IEnumerator<int> Init()
    {
        return base.Init();
    }

    void OnEnable()
    {
        level.text = BMap.Instance.CurrentLeve.ToString();
    }

    /// <summary> 金币 </summary>
    public void OnCoinPlus()
    {
    }

    /// <summary> Fuel </summary>
    public void OnFuelPlus()
    {
    }

    /// <summary> 购买 </summary>
    public void OnBuy()
    {
    }

    public void OnHangar(int _winId)
    {
        // The window id goes as the first message argument and the second is 0, so receivers tell
        // the buttons apart only by the id.
        Root.PostMessage(MSG_ID_BUTTON_CLICK, _winId, 0, null);
    }

    public void OnContinue(int _winId)
    {
        Root.PostMessage(MSG_ID_BUTTON_CLICK, _winId, 0, null);
    }

    public void OnService()
    {
    }
}
