/*
 * Wraps an MMPayBehaviour found on the same GameObject in Awake, and forwards SDK initialisation
 * and payment requests to it. It also looks up IFYdmmInfo entries by name in the assigned
 * BCYdmmInfo.
 */
using UnityEngine;
using UnityEngine.Events;

public class BKYdmmSDK : MonoBehaviour
{
	public BCYdmmInfo YdmmInfo;

	private MMPayBehaviour mYdmmSdk;

	public BKYdmmSDK()
	{
	}

	// Use this for initialization
	void Awake()
	{
		if (mYdmmSdk == null)
		{
			mYdmmSdk = GetComponent<MMPayBehaviour>();
		}
	}

	public void InitSDK()
	{
		if (object.ReferenceEquals(mYdmmSdk, null))
		{
			return;
		}
		// Unity's overloaded != also skips a component that has been destroyed, which the
		// ReferenceEquals test above does not catch.
		if (mYdmmSdk != null)
		{
			mYdmmSdk.MMInitSdk();
		}
	}

	public void Pay(string _PayCode, UnityAction _CallbackSuccess, UnityAction _CallbackFail)
	{
		if (object.ReferenceEquals(mYdmmSdk, null))
		{
			return;
		}
		mYdmmSdk.MMDoPay(_PayCode, _CallbackSuccess, _CallbackFail);
	}

	public IFYdmmInfo GetYdmmInfo(string _Name)
	{
		IFYdmmInfo _Ydmm = null;
		if (object.ReferenceEquals(YdmmInfo, null))
		{
			return _Ydmm;
		}
		_Ydmm = YdmmInfo.GetMmydInfo(_Name);
		return _Ydmm;
	}
}
