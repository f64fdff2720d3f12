/// <summary>
/// Boss row with four attack-interval strings, and its table component.
/// </summary>
[System.Serializable]
public class BFBoss : BFBase{
	public string	atkterval01;
	public string	atkterval02;
	public string	atkterval03;
	public string	atkterval04;
}
public class BForce_Boss : BCInfo<BFBoss> {
}
