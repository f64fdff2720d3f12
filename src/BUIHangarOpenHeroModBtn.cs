using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hero screen button; the click does only what the base click does, and the sound field is never
/// played.
/// </summary>
public class BUIHangarOpenHeroModBtn:BUIBaseButtonComponent
{
    public Image ImgIcon;
    public ICSoundEFF Mod_SE_NormalBt;

    protected override void OnClick()
    {
        base.OnClick();
    }
    /// <summary>
    /// 组件回调
    /// </summary>
    /// <param name="_Msg"></param>
    /// <param name="_HParam"></param>
    /// <param name="_LParam"></param>
    /// <param name="_Data"></param>
    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
    }

}
