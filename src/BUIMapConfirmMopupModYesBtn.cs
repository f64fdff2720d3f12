//------------------------------摘要----------------------------
//  文件名：BUIMapConfirmMopupModYesBtn
//  时间：2015.8.26
//------------------------------------------------------------

using UnityEngine;

/// <summary>
/// Plain MonoBehaviour with empty Start and Update; it holds no state and handles no clicks.
/// </summary>
public class BUIMapConfirmMopupModYesBtn : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
