//------------------------------摘要----------------------------
//  文件名：BUIMapConfirmBonusModNoBtn
//  时间：2015.8.26
//------------------------------------------------------------

using UnityEngine;

/// <summary>
/// Uses BUIBaseButtonComponent's behaviour unchanged; its own Start and Update are empty.
/// </summary>
public class BUIMapConfirmBonusModNoBtn : BUIBaseButtonComponent
{
    void Start()
    {

    }

    void Update()
    {

    }
}
