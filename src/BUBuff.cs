using UnityEngine;

public class BUBuff : MonoBehaviour
{
	/// <summary>
	/// Buff的ID
	/// </summary>
	public int BuffID;

	/// <summary>
	/// 属性附加
	/// </summary>
	public PAAnnexs Annexs;

	/// <summary>
	/// buff的存活时间,小于或等于0，则无限长
	/// 这是持续性BUFF
	/// </summary>
	public float Life;
	//buff作用在 目标身上
	/// <summary>
	/// 拥有者
	/// </summary>
	protected BUUnit mOwner;
	
	/// <summary>
	/// 唤醒
	/// </summary>
	protected virtual void Start()
	{
		// A non-positive life means the buff never ends on its own.
		bool _infinite = Life <= 0;

		if(mOwner == null)mOwner = transform.GetComponentInParent<BUUnit>();
		if(mOwner == null)
		{
			// Without an owning unit the buff destroys itself at once.
			Over();
			return ;
		}
		
		// The id returned by Add is kept so Over removes exactly this buff's stats.
		BuffID = mOwner.Property.Add(Annexs);
		if(!_infinite)Invoke("Over", Life);//在Life=1，相当于持 续一秒，Annexs就是对Life提供的服务
	}

	/// <summary>
	/// 结束
	/// </summary>
	private void Over()
	{
		if(mOwner != null)
		{
			mOwner.Property.Remove(BuffID);
		}
		Destroy(gameObject);
	}
	
	/// <summary>
	/// 添加一个buff
	/// </summary>
	public static BUBuff AddBuff(BUUnit owner, PAAnnexs _pro, float _life)
	{
		GameObject _buffObj = new GameObject("BUFF_");
		_buffObj.transform.SetParent(owner.transform);
		_buffObj.transform.localPosition = Vector3.zero;
		
		BUBuff _buff = _buffObj.AddComponent<BUBuff>();
		_buff.Annexs = _pro;
		// Annexs and Life must be set here before Start runs on the next frame.
		_buff.Life = _life;
		
		return _buff;
	}
}
