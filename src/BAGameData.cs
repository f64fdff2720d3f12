/*
 * Data returns an empty string for every GameDataType, so non-constant expression operands read as
 * empty text.
 */
using UnityEngine;

public class BAGameData  {
	
	public enum GameDataType
	{
		dtConst =0,
		dtLevelIndex = 1,
		dtLevelArea =2,
		dtLevelNode =3,
		dtCurrentRSCount = 4,
		dtCurrentCellCount = 5,
		dtCurrentRadCellCount = 6,
		dtCurrentNormalCellCount = 7,
		dtSkillUsedCount = 8,
	}

	public static string Data(GameDataType type)
	{
		string result=string.Empty;

		return result;
	}
}
