/*
 * An action that asks the AI to attack with the named attack point for Life seconds, in the
 * facer's direction for AttackFace.
 */
using UnityEngine;

[AddComponentMenu("DMX/AI/Action_Attack")]
public class BAIAction_Attack : BAIAction{

	public BPFaceType AttackFace;
	
	public string APName = "ALL";
	
	override protected void DoAction()
	{
		var _fD = mFacer.GetFaceDir(AttackFace);
		Owner.AI.RequestAIAciotn_attack(APName, Life, _fD);
	}
}
