/*
 * An action that ends the step it belongs to.
 */
using UnityEngine;

[AddComponentMenu("DMX/AI/Action_StopStep")]
public class BAIAction_StopStep : BAIAction {

	
	override protected void DoAction()
	{
		StepOwner.End();
	}
}
