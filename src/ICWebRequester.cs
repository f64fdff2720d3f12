using UnityEngine;
using NL.Web;
/// <summary>
/// One queued call. Function selects the ICWebPage, and FullURL is filled in by the page when the
/// request runs.
/// </summary>
public class ICWebRequester {

    /// <summary>
    /// 功能名称
    /// 将与接口链接进行合并，这些合并后的地址将成为实际的调用入口
    /// 加载的页面
    /// </summary>
    public string Function;
    /// <summary>
    /// 附加参数
    /// </summary>
    public string[] Params;
    /// <summary>
    /// 加载完成后的响应
    /// </summary>
    public ICWebCallBack OnLoaded;
    /// <summary>
    /// 加载地址
    /// </summary>
    public string FullURL;

    public ICWebRequester() { }
    public ICWebRequester(string _function, ICWebCallBack _onloaded, params string[] _params)
    {
        Function = _function;
        OnLoaded = _onloaded;
        // Params is a flat list of alternating key and value strings.
        Params = _params;
    }
}
