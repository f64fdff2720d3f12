/*
 * A buff whose attribute changes come from a string. The string is parsed into Annexs in Start,
 * before the base Start applies them.
 */
using UnityEngine;

public class BUBuffEx : BUBuff
{
	public string BuffStr;

	protected override void Start ()
	{
		//将获得的字串，读入属性中
		Annexs = new PAAnnexs(BuffStr);

		base.Start ();
	}
	
	public static BUBuffEx AddBuff(BUUnit owner, string _axes, float _life)
	{
		// An empty or null string creates nothing and returns null.
		if(string.IsNullOrEmpty(_axes))return null;
		
		GameObject _buffObj = new GameObject("BUFF_");
		_buffObj.transform.SetParent(owner.transform);
		_buffObj.transform.localPosition = Vector3.zero;
		
		BUBuffEx _bex = _buffObj.AddComponent<BUBuffEx>();
		_bex.BuffStr = _axes;
		_bex.Life = _life;
		
		return _bex;
	}
}
