/*
 * Runs one paid purchase. Buy posts a PayRequest, and the order id it returns is passed to MzPay
 * on Android only. A coroutine then sends PayCheck requests about once a second. When a check
 * reports state "1", the order is finished, the goods are granted through AddReward, the _SellBack
 * callback runs, and this object destroys itself.
 */
using UnityEngine;
using System.Collections;
using NL;
using NL.Web;

public class BKAStoreBuyer : MonoBehaviour {

	PayDataSI mData;
	public string OrderID ;
	public int Count ;
	public float tmpfRatio = 1f;
	public int MaxCount = 15;

	public void Buy(PayDataSI _Data)
	{
		mData = _Data;
		if (object.ReferenceEquals(_Data, null))
		{
			return;
		}
		// The 0.001 keeps a zero Currence from dividing by zero. The int cast in OnRequest
		// truncates, e.g. 10 / 1.001 ≈ 9.99 gives 9.
		tmpfRatio = (float)_Data.GoodCount /( (float)_Data.Currence + 0.001f);
		ICWebCenter.Request(new ICWebRequester("PayRequest", OnRequest, "_game",
			"DMX", "_server", "S1", "_name", _Data.GoodName,
			"_count", _Data.GoodCount.ToString(), "_currence", _Data.Currence.ToString(), 
			"_goods", _Data.Goods, "_desc", _Data.Desc));
	}

	private void OnRequest(string _url, NWResult _Result)
	{
		if (_Result == null)
		{
			return;
		}
		if (_Result.Error == 0)
		{
			OrderID = _Result.ResultText;
			int tmpInt = (int)tmpfRatio;
			if (Application.platform == RuntimePlatform.Android)
			{
				BBase.SDKCenter.MzPay(OrderID, mData.Currence, tmpInt, mData.GoodName);
			}
			Check();
		}
	}

	public void Check()
	{
		StartCoroutine(Cheker());
	}

	IEnumerator Cheker()
	{
		// Starting from Count 0 with MaxCount 15, the pre-increment sends 14 checks. Count is not
		// reset, so a later Check continues from its current value.
		while((++Count) < MaxCount)
		{
			ICWebCenter.Request(new ICWebRequester("PayCheck", Callback_CheckPay, "_order", OrderID));
			yield return new WaitForSeconds(1.0f);
		}
	}

	private void Callback_CheckPay(string _url, NWResult _Result)
	{
		if (_Result == null)
		{
			return;
		}
		NLIni _info = new NLIni(_Result.ResultText, '\n');
		string state = _info["state"].AsString;
		string _goods = _info["goods"].AsString;
		if (state.Equals("1"))
		{
			FinishPay(_goods);

			AddGood(_goods);
		}
	}

	private void FinishPay(string _goods)
	{
		ICWebCenter.Request(new ICWebRequester("PayFinish", null, "_order", OrderID, "_name", _goods, "_count", "1"));
	}

	public void AddGood(string _goods)
	{
		BDItemGroup _Gr = BDItemGroup.CreateFromStr(_goods, ';');
		
		BBase.MY.AddReward(_Gr, 1);

		if (mData._SellBack != null)
		{
			mData._SellBack(true, _Gr);
		}

		Destroy(gameObject);
	}
}
