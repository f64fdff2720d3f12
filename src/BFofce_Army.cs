/// <summary>
/// Army row fields kept as strings, plus the table component that holds these rows.
/// </summary>
[System.Serializable]
public class BFArmy : BFBase{
	public string	level;
	public string	atkSpeed;
	public string	movemode;
	public string	speed;
	public string 	ap1;
	public string ap2;
	public string ap3;
	public string ap4;
}
public class BForce_Army : BCInfo<BFArmy> {
}
