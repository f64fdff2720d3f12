/*
 * Serializable settings for one spawn round, with a check of whether the round is usable.
 */
using UnityEngine;

[System.Serializable]
public class BGLevelRoundInfo : IFRoot
{
	public string ID;
	public string armyid;
	public int count;
	public int roundsID;
	public float delay;
	public float duration;
	public int keynode;
	public string drop;
	public string factor;
    //刷怪的位置
	public string born;
    //ai
	public string ai;


	public bool CanUse()
	{
		// Delay, drop, factor, keynode and ai are not checked, so a delay of 0 still passes.
		return !string.IsNullOrEmpty(armyid)
			&& !string.IsNullOrEmpty(born)
			&& count > 0
			&& roundsID > 0
			&& duration > 0;
	}
}
