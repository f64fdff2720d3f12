/*
 * Shared game enumerations for animation fields, ratings, results, item and star states, level
 * nodes, records, level results, skills and overall game state. Several enums space their values
 * into numbered bands with gaps, so the numeric values are not continuous.
 */
using UnityEngine;

public enum BAnimField 
{ 
	afALL = 0,						// 全部
	afOnShow = 1,					// 展示
	afOnHide = 2					// 隐藏
}

public enum BGAppraiseType
{
	atNone = 0,
	atNice = 1,
	atGood = 2,
	atGread = 3,
	atExcellent = 4,
	atSuper = 5
}

public enum BGGameResult
{
	grGameEnd = 0,
	grGameOver = 1
}

public enum BGItemReceiveState
{
	rsSleep = 0,
	/// <summary>
	/// rsLock has the same value as rsSleep, so the two cannot be told apart at runtime or used as
	/// separate switch cases.
	/// </summary>
	rsLock = rsSleep,
	rsActive = 1,
	rsFinish = 2
}

public enum BGItemStarState
{
	ssNone = 0,
	ssOne = 1,
	ssTwo = 2,
	ssTree = 3,
	ssFour = 4,
	ssFive = 5
}

public enum BGLevelNodeState
{
	lnsNone = 0,
	/// <summary>
	/// lnsInit is an alias of lnsNone, and lnsEnd jumps to 11.
	/// </summary>
	lnsInit = lnsNone,
	lnsActive = 1,
	lnsEnd = 11
}

public enum BGLevelRecordType
{
	rtEnemy = 1,
	rtEnemyKilled = 2,
	rtEnemyEscape = 3,
	/// <summary>
	/// Record kinds are grouped by hundreds and tens: enemy counts start at 1, hero figures at 11,
	/// crt entries at 51 and drops at 101.
	/// </summary>
	rtHeroHurt = 11,
	rtHeroDamage = 12,
	rtHeroHeal = 13,
	rtCrtCount = 51,
	rtCrtTime = 52,
	rtDropPick = 101
}

public enum BGLevelResultType
{
	lrtNone = 0,
	lrtSuccess = 1,
	lrtFaild = 2
}

public enum BGLevelState
{
	lsNone = 0,
	lsLeveling = 1,
	lsEnd = 2
}

public enum BGSkillType
{
	stNone = 0,
	stBomb = 1,
	stLaser = 2,
	stShield = 3
}

public enum BGState
{
	/// <summary>
	/// States fall into bands at 0-1, 11-14, 31-32, 51 and 61-62.
	/// </summary>
	gsNone = 0,
	gsLoad = 1,
	gsPrepare = 11,
	gsGOGOGO = 12,
	gsContinue = 13,
	gsReset = 14,
	gsLeveling = 31,
	gsEnd = 32,
	gsFaild = 51,
	gsSuccess = 61,
	gsExit = 62
}
