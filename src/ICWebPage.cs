/*
 * Serves one web function. Requests queued by PageOpen run one at a time from FixedUpdate, and
 * each is POSTed to URL with the account fields from ICWebCenter.CENTER plus the requester's
 * key-value params. The coroutine tracks state, error text, call count and elapsed time, and
 * parses the reply with NWResult.FromString. It calls the requester's OnLoaded only when the reply
 * parses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NL.Web;
public class ICWebPage : MonoBehaviour {

    /// <summary>
    /// 访问的内建功能
    /// </summary>
    public string Function;

    /// <summary>
    /// 访问的地址
    /// </summary>
    public string URL;

    /// <summary>
    /// 是否正在访问
    /// </summary>
    public bool isRunning;
    /// <summary>
    /// 上次访问后的用时
    /// </summary>
    public float LastDelay;
    /// <summary>
    /// 访问的次数
    /// </summary>
    public int CountOf;
    /// <summary>
    /// 访问的状态
    /// </summary>
    public ICWebState State;
    /// <summary>
    /// 出现异常时的错误信息
    /// </summary>
    public string Message;
    /// <summary>
    /// 加载完成后构成的对象
    /// </summary>
    public NWResult WebResult;

    /// <summary>
    /// 访问者队列
    /// </summary>
    private List<ICWebRequester> mReqPool = new List<ICWebRequester>();
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
        // WWWRuner sets isRunning before its first yield, and StartCoroutine runs that part at
        // once, so the next FixedUpdate already waits.
        if (isRunning) { return; }
        if (mReqPool.Count > 0) {
            ICWebRequester _req = mReqPool[0];
            mReqPool.RemoveAt(0);
            PageRun(_req);
        }
	}

    private void PageRun(ICWebRequester _req)
    {
        // With no URL, the dequeued request is dropped without any callback.
        if (string.IsNullOrEmpty(URL)) { return; }
        // Time.time is seconds since startup, so _time is a float string such as 12.5.
        string _time = Time.time.ToString();
        string _sp = ICWebCenter.CENTER.SP;
        string _key = ICWebCenter.CENTER.KEY;

        string _kpass = "YOUR_KPASS";
        string _fullURL = string.Format("{0}?_time={1}&_sp={2}&_md={3}", URL, _time, _sp, _kpass);
        _req.FullURL = _fullURL;
        StartCoroutine(WWWRuner(_req));
    }
    /// <summary>
    /// 生产后的加载请求
    /// </summary>
    /// <param name="_req"></param>
    /// <returns></returns>
    public int PageOpen(ICWebRequester _req)
    {
        mReqPool.Add(_req);
        return 1;
    }
    private IEnumerator WWWRuner(ICWebRequester _req)
    {
        isRunning = true;
        float _A = Time.time;
        CountOf++;
        State = ICWebState.plLoading;
        Message = string.Empty;
        WWWForm _form = new WWWForm();
        _form.AddField("_account", ICWebCenter.CENTER.ACC);
        _form.AddField("_nicky", ICWebCenter.CENTER.NICKY);
        _form.AddField("_userid", ICWebCenter.CENTER.MZUserId);
        // Params is read as key, value pairs, and integer division drops an unpaired last key, so
        // five entries give two fields. Empty keys and the key _acc are skipped.
        if (_req.Params != null && _req.Params.Length > 1)
        {
            for (int i = 0; i < _req.Params.Length / 2; i++)
            {
                if (!string.IsNullOrEmpty(_req.Params[i * 2]))
                {
                    string _key = _req.Params[i * 2];
                    string _value = _req.Params[i * 2 + 1];
                    if (!string.IsNullOrEmpty(_key) && _key != "_acc")
                    {
                        _form.AddField(_key, _value);
                    }
                }
            }
        }
        // Yields one frame before the request is created.
        yield return 1;
        float _maxwait = ICWebCenter.CENTER.MaxWait;
        // A MaxWait below 1 falls back to 10 seconds.
        if (_maxwait < 1) { _maxwait = 10.0f; }


        WWW www = new WWW(_req.FullURL, _form);
        while (!www.isDone)
        {
            // Time is measured from the start of the coroutine, so the frame spent building the
            // form counts toward the limit.
            if (Time.time - _A > _maxwait)
            {
                State = ICWebState.plTimeOver;
                break;
            }
            yield return 0;
        }
        // State was reset to plLoading at the start, so plTimeOver here means this run timed out.
        if (State == ICWebState.plTimeOver)
        {
            www.Dispose();
            State = ICWebState.plTimeOver;
            Message = "WWW wait time over for " + _maxwait.ToString();
        }
        else
        {
            string _text = string.Empty;
            if (string.IsNullOrEmpty(www.error))
            {
                if (!string.IsNullOrEmpty(www.text))
                {
                    _text = www.text;
                    WebResult = NWResult.FromString(_text, '\n');
                    if (WebResult == null)
                    {//使用了统一函数，但未正确的使用数据返回方式进行响应
                        State = ICWebState.plFaild;
                        Message = _text;
                    }
                    else
                    {
                        State = ICWebState.plSuccess;
                        Message = _text;
                        //详细内容在此把url,新的NWResult传回对应界面进行处理
                        if (_req.OnLoaded != null)
                        {
                            // Passes the page's base URL, not FullURL. Failures and timeouts never
                            // call OnLoaded, so callers see them only through State and Message.
                            _req.OnLoaded(URL, WebResult);
                        }
                    }
                }
                else
                {
                    State = ICWebState.plFaild;
                    Message = "Nothind responsed.";
                }
            }
            else
            {
                State = ICWebState.plFaild;
                Message = www.error;
            }
        }

        float _B = Time.time;
        // Stored in milliseconds: a call that took 0.35 s gives 350.
        LastDelay = (_B - _A) * 1000;
        isRunning = false;
    }
}
