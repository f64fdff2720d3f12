using UnityEngine;

// 计算选项
public enum BCAvailableModel
{
	amALL = 0,		// 全部
	amFixed,		// 指定型号
	/// <summary>
	/// Selection mode for which models a calculation applies to.
	/// </summary>
	amExcept,		// 排除型号
	amLarger,		// 大于型号
	amSmaller		// 小于型号
}
