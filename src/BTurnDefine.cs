using UnityEngine;

public enum BALoaderState		// 加载器飞行状态
{
	lsNone = 0,		// 未激活
	lsLoading = 1,		// 资源加载中
	/// <summary>
	/// Also set once resources have finished loading.
	/// </summary>
	lsWaitJump = 2,		// 准备开始运动或资源已加载
	lsJumping = 3		// 运动中
}

/*
 * 方向/位置指令执行类型
 */
public enum BAITurnDirection
{
	// 基础类
	tdLeft = 0,
	tdRight = 1,

	tdCenter = 5,

	tdWorldUp= 11,
	tdWorldDown = 12,
	
	tdCenterUp = 21
}

/*
 * 指令消息类
 */
public enum BAIWordType
{
	wtStepBegin = 0,		// 指令命令开始
	wtStepEnd  = 1,		// 指令命令结束

	wtDriverNum = 11,		// 开始等待次数到达
	wtDriverLoop = 21,	// 开始等待一个循环

	wtFaceToTarget = 31,	// 首次朝向目标位置
	
	wtOnTargetX = 41,		// 首次对齐目标X
	wtOnTargetY = 42,		// 首次对齐目标Y
	
	/// <summary>
	/// Matches any word type.
	/// </summary>
	wtAny = 101			// "*"
}
