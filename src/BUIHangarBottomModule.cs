/*
 * Hangar bottom UI module with no behaviour of its own; component calls pass straight to the base
 * module handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIHangarBottomModule : BUIBaseModule {

	void Start () {
	
	}
	
	void Update () {
	
	}

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
    }
}
