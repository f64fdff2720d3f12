using UnityEngine;

public class BForce : MonoBehaviour {

	protected BForce_Boss Boss;
	protected BForce_Army Army;

	void Awake()
	{
		// The tables are found on child objects, so they must be children of this object.
		Boss = GetComponentInChildren<BForce_Boss>();
		Army = GetComponentInChildren<BForce_Army>();
	}
	
	/// <summary>
	/// Gets the by I.
	/// </summary>
	/// <returns>The by I.</returns>
	/// <param name="_id">Identifier.</param>
	public BFBase GetByID(int _id)
	{
		// Ids below 1000 are read from the boss table, all others from the army table.
		if (_id < 1000) {
			return Boss [_id.ToString ()];
		} else {
			return Army [_id.ToString ()];
		}
	}
}
