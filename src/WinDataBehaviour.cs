using NL.U3D.UI.WindowFram;
using UnityEngine;


/// <summary>
/// 基类 窗口数据
/// </summary>
[RequireComponent(typeof(WindowBehaviour))]
public class WinDataBehaviour<T>:MonoBehaviour where T : WindowBehaviour
{
	
	/// <summary>
	/// 引用到窗口
	/// </summary>
	protected T win;

	/// <summary>
	/// Caches the window component of type T from the same object unless a subclass already set it.
	/// </summary>
	protected virtual void Awake()
	{
		if (win == null)
		{
			win=this.GetComponent<T>();
		}

	}

}
