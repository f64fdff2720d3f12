/// <summary>
/// Shared id, name and combat stat fields for boss and army table rows.
/// </summary>
[System.Serializable]
public class BFBase:IFRoot
{
	public string  ID;
	public string  name;
	
	public string  unitID;
	public float	attack;
	public float	hp;
	public float	defence;
}
