//------------------------------摘要----------------------------
//  文件名：BUIMapConfirmMopupModNoBtn
//  时间：2015.8.26
//------------------------------------------------------------

using UnityEngine;

/// <summary>
/// Plain MonoBehaviour with empty Start and Update; it holds no state and handles no clicks.
/// </summary>
public class BUIMapConfirmMopupModNoBtn : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
