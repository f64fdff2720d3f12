using UnityEngine;
using NL.Message;

[AddComponentMenu("NFrame/Scence")]
public class NFScence : MonoBehaviour , IMessageReceiver
{
    public NFScence()
    {
        
    }
    public void OnHandleMSG(int _ID, string _Sender, string _Reciver, int _LParam, int _HParam, object _Data)
    {

    }

    /// <summary>
    /// Listens to no messages.
    /// </summary>
    public int[] GetInterestMSGsID()
    {
        return new int[0];
    }

    // Use this for initialization
    void Start()
    {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
