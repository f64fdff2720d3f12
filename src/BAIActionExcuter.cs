/*
 * Receives AI requests on the unit's object: named actions are broadcast as messages to it and its
 * children, and attack requests go to the BUUnit's Attacker, or are dropped if there is no BUUnit.
 */
using UnityEngine;

public class BAIActionExcuter : MonoBehaviour, IBAIExecuter
{
	protected BUUnit mUnitOwner;
	void Awake()
	{
		mUnitOwner = GetComponent<BUUnit>();
	}

	public void AIAciotn(string _action)
	{
		BroadcastMessage(_action, SendMessageOptions.DontRequireReceiver);
	}

	public void AIAciotn_attack(string _apname, float _life, Vector2 _dir)
	{
		if (mUnitOwner != null)
		{
			mUnitOwner.Attacker.Open(_apname, _life, _dir);
		}
	}
}
