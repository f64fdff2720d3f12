using UnityEngine;

/// <summary>
/// Stores one level's progress (stars, high score, date, clear flags, intro play count, state and
/// reward claim states) and copies it to and from its BSaving record field by field.
/// </summary>
public class BMyLevelInfo : MonoBehaviour {

	public int ID;
	public int Star;
	public int HiScore;
	public long Date;
	public bool AllKillEnemy;
	public bool TreasureEnemy;
	public bool Perfect;
	public int IntroCount;	// 关卡开始演示的播放次数
	
	public EMyLevelState LevelState;

	public BGItemReceiveState ScoreRewardReceive;	//分数奖励领取状态
	public BGItemReceiveState AchevenmentRewardReceive;	//成就奖励领取状态

	public void FromSaving(BSaving.SFLevelInfo _saving)
	{
		ID=_saving.ID;
		Star=_saving.Star;
		Date=_saving.Date;
		HiScore=_saving.HiScore;
		AllKillEnemy=_saving.AllKillEnemy;
		TreasureEnemy=_saving.TreasureEnemy;
		Perfect=_saving.Perfect;
		IntroCount=_saving.IntroCount;
		// The save record stores the state as an int, so it is cast here and cast back to int in
		// AsSaving.
		LevelState=(EMyLevelState)_saving.LevelState;
		ScoreRewardReceive=_saving.ScoreRewardReceive;
		AchevenmentRewardReceive=_saving.AchevenmentRewardReceive;
	}

	public BSaving.SFLevelInfo AsSaving
	{
		get{
			BSaving.SFLevelInfo _saving=new BSaving.SFLevelInfo()
			{
				ID=ID,
				Star=Star,
				Date=Date,
				HiScore=HiScore,
				AllKillEnemy=AllKillEnemy,
				TreasureEnemy=TreasureEnemy,
				Perfect=Perfect,
				LevelState=(int)LevelState,
				IntroCount=IntroCount,
				ScoreRewardReceive=ScoreRewardReceive,
				AchevenmentRewardReceive=AchevenmentRewardReceive
			};

			return _saving;
		}
	}

}
