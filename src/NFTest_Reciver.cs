/*
 * Test receiver that registers with the message pool at Start, asks for the ids in NeedMessageID
 * and ignores what it receives.
 */
using UnityEngine;
using NL.Message;

public class NFTest_Reciver : MonoBehaviour , IMessageReceiver 
{
    public int[] NeedMessageID;
	public void OnHandleMSG (int _ID, string _Sender, string _Reciver, int _LParam, int _HParam, object _Data)
	{
	}

	public int[] GetInterestMSGsID ()
	{
		return NeedMessageID;
	}

	void Start () 
	{
		NFrame.MessagePool.Register(this);
	}

	void Update () 
	{

	}
}
