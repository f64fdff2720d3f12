/*
 * Window data behaviour for a DTRoleList window. Awake runs the base setup first, then registers
 * itself with the window and hooks the empty UpdateData in as the window's refresh callback.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Driver数据管理
/// </summary>
public class DriverData : WinDataBehaviour<DTRoleList>
{

    private string[] roleNames;
    private int roleCount;

    private int curRoleIndex = -1;

    protected override  void Awake()
    {
        // 初始化数据连接
        base.Awake();

        // 初始化窗口数据
        win.InitData(this);

        // 更新数据的委托
        win.UpdateData = new System.Action(UpdateData);
    }

    void Start()
    {
    }

    void Update()
    {
    }

    private void UpdateData()
    {
        
    }
}
