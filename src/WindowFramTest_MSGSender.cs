/*
 * Posts the inspector-chosen window message, with its two parameters and no data, through
 * Root.PostMessage.
 */
using NL.U3D.UI.WindowFram;
using UnityEngine;
public class WindowFramTest_MSGSender : MonoBehaviour
{
    public WINDOW_MSG msgID;
    public int lParam;
    public int hParam;
    public void PostMSG()
    {
        Root.PostMessage((int)msgID, lParam, hParam, null);
    }
}
