using UnityEngine;

/*
 * 指定飞机片段的显示范围(当前只针对UI)
 * 备用
 */
public enum BBPlaneFrom
{
	pfHangar = 1,	// 机库
	pfMy = 2,	// 我的飞机机库
	/// <summary>
	/// 255 covers every source.
	/// </summary>
	pfALL = 255	// 全部
};
