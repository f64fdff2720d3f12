//------------------------------摘要----------------------------
//  文件名：BUIMapPopTipModYesBtn
//  时间：2015.8.29
//------------------------------------------------------------

using UnityEngine;

/// <summary>
/// Plain MonoBehaviour; its empty Start and Update give it no behaviour of its own.
/// </summary>
public class BUIMapPopTipModYesBtn : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
