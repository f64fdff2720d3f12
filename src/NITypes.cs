/// <summary>
/// 打开窗体模型
/// </summary>
public enum NIShowModel
{
	/// <summary>
	/// smOnlyOne brings up the full backdrop, smOCC the OCC backdrop, and smNone neither.
	/// </summary>
	smNone, smOnlyOne, smOCC
}

/// <summary>
/// 关闭窗体模型
/// </summary>
public enum NICloseModel
{
	cmClose, cmDestroy
}
public class NITypes
{
}
