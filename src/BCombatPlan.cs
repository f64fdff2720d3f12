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

// 计算基础
public enum BCombatMathOption
{
	cdFixed = 0,			// 基值
	cdByOwner,				// 拥有者的属性值 
	/// <summary>
	/// Value source for a calculation: fixed, from the owner, or split by count.
	/// </summary>
	cdDiviedByCount			// 除此值均分( ValueDevied )
}
