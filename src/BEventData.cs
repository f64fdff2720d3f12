using UnityEngine;

// 事件激活类型
public enum BEventActiveType
{
	beatNormal = 1,		// 普通
	/// <summary>
	/// Parent mode follows the parent GameObject's activeSelf.
	/// </summary>
	beatParent = 2		// 根据父object( GameObject activeSelf ) 激活
}

public enum BEventState
{
	besSleep =0,		// Deactived
	besActive = 1,		// Actived
	besFinished = 2		// Actived and adExit
};

/// <summary>
/// Called when an event reaches its finished state.
/// </summary>
public delegate void BEventFinishedCallBack( BEventData _Data );
