namespace NL.Message
{
    /// <summary>
    /// Listener of MessageCenterCore. The ids are asked for once, when it registers; every
    /// message with one of them is handed to OnHandleMSG, which checks the receiver name itself.
    /// </summary>
    public interface IMessageReceiver
    {
        void OnHandleMSG(int _ID, string _Sender, string _Reciver, int _LParam, int _HParam, object _Data);
        int[] GetInterestMSGsID();
    }
}
