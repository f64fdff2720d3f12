/*
 * Window that lists the game modes from the server. Start sends an "Actives" request with the
 * player's highest level and arms a 3-second reconnect prompt, which the response cancels. The
 * response destroys the previous entries. It then parses the reply as a table with
 * newline-separated rows and tab-separated columns, and clones the entry template once per row
 * under NodeRoot. Each clone is filled through ShowActiveNode. The buttons play a sound and switch
 * to other windows. Messages from the popup module reach DealWithMsg.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NL.U3D.UI.WindowFram;
using NL.Web;
using NL;
using UnityEngine;
using UnityEngine.UI;

public class BUIModeWindow : DeskTop
{
    public BUIModeItem Mod_Nodeitem;

    public Transform NodeRoot;

    public Button ReturnBtn;

    public ICSoundEFF Mod_SE_NormalBtn;
    public ICSoundEFF Mod_SE_ReturnBtn;

    /// <summary>
    /// Holds the entries built by the latest response; they are destroyed when the next response
    /// arrives.
    /// </summary>
    private List<BUIModeItem> mNodeItemList; //Mod_Nodeitem 存储的列表

    /// <summary>
    /// Found and initialized in InitAllUIModule, which also leaves it closed.
    /// </summary>
    private BUIModeWebPopTipModule WebPopTipMod;

    #region UnityCall

    private void Awake()
    {
        if (ReturnBtn != null)
            ReturnBtn.onClick.AddListener(OnClickReturn);
    }

    private void Start()
    {
        TryConnectWeb();
    }

    private void OnEnable()
    { }

    #endregion

    #region 初始化

    protected override IEnumerator<int> Init()
    {
        // Modules are set up before the base initialization runs.
        InitAllUIModule();

        return base.Init();
    }

    public override void InitAllUIModule()
    {
        base.InitAllUIModule();

        WebPopTipMod = GetModuleByType<BUIModeWebPopTipModule>();

        WebPopTipMod.InitBaseMoudle(this, null);
    }

    #endregion

    #region 消息处理

    public override void OnModuleCall(BUIBaseModule _Who, string _Msg, int _HParam, int _LParam, System.Object _Data)
    {
        base.OnModuleCall(_Who, _Msg, _HParam, _LParam, _Data);

        DealWithMsg(_Who, _Msg, _HParam, _LParam, _Data);
    }

    public override void OnUIModuleCall(BUIBaseModule _Who, string _Msg, int _HParam, int _LParam, System.Object[] _Data)
    {
        base.OnUIModuleCall(_Who, _Msg, _HParam, _LParam, _Data);

        DealWithMsg(_Who, _Msg, _HParam, _LParam, _Data);
    }

    #endregion

    #region UI响应

    public void OnClickReturn()
    {
        if (Mod_SE_ReturnBtn != null)
            ICSoundPlayer.Instance.PlaySound(Mod_SE_ReturnBtn);

        DTRoot.OPEN(EDTWindowType.EDT_MS_Main);
    }

    public void OnClickJumpUltimate()
    {
        if (Mod_SE_NormalBtn != null)
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBtn);

        DTRoot.OPEN(EDTWindowType.EDT_MS_Unlimited);
    }

    public void OnClickJumpLeader()
    {
        if (Mod_SE_NormalBtn != null)
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBtn);

		DTRoot.ROOT.ShowMessage( "功能尚未开放" );
    }

    public void OnClickJumpHighspeed()
    {
        if (Mod_SE_NormalBtn != null)
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBtn);
    }

    private void DealWithMsg(BUIBaseModule _Who, string _Msg, int _HParam, int _LParam, System.Object _Data)
    {
        UIModeData.ModeMsgType stEventType = (UIModeData.ModeMsgType)_HParam;
        // The popup's confirm reply reaches this case but triggers no action here.
        switch (stEventType)
        {
            // 提示请求
            case UIModeData.ModeMsgType.uigmWebPoptipConfirm:
                break;
        }
        return;
    }
    #endregion

    // 连接网络
    private void TryConnectWeb()
    {
        ICWebRequester oRuest = new ICWebRequester(
            "Actives",
            new ICWebCallBack(OnResponse), "progress", BBase.MY.MyMap.HighestLevel.ToString());
        ICWebCenter.Request(oRuest);

        // If no response arrives within 3 seconds, a reconnect prompt appears; OnResponse cancels
        // it.
        Invoke("ShowWebLinkTip", 3);
    }

    // 返回结果
    private void OnResponse(string url, NWResult result)
    {
        // Cancelled first, so even an error response stops the prompt.
        CancelInvoke("ShowWebLinkTip");
        if (Mod_Nodeitem == null)
            return;

        if (object.ReferenceEquals(mNodeItemList, null))
            mNodeItemList = new List<BUIModeItem>();

        // 清空原数据
        if (!object.ReferenceEquals(mNodeItemList, null))
        {
            foreach (BUIModeItem item in mNodeItemList)
            {
                if (object.ReferenceEquals(item, null))
                    continue;

                // Old entries are destroyed before new ones are built, so repeated responses do
                // not stack duplicates.
                Destroy(item.gameObject);
            }
            mNodeItemList.Clear();
        }

        if (result.Error == 0)
        {
            // Rows are split on newlines and columns on tabs; each row is turned into key/value
            // data for one entry.
            NLTable table = new NLTable(result.ResultText, '\n', '\t');

            if (table != null)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    // 创建数据
                    BUIModeItem item = Instantiate<BUIModeItem>(Mod_Nodeitem);

                    //添加到父节点
                    if (NodeRoot == null)
                        item.transform.SetParent(this.transform);
                    else
                        item.transform.SetParent(NodeRoot);

                    //显示节点
                    if (item.gameObject.activeInHierarchy == false)
                        item.gameObject.SetActive(true);

                    //设置UI
                    item.transform.localScale = Vector3.one;

                    //添加到列表
                    item.ShowActiveNode(table.Rows[i].ToIni());
                    // The entry is tracked so that the next response can destroy it.
                    mNodeItemList.Add(item);
                }
            }

            InitMappingNodeList();
        }
        else
        {
            // On a server error no new entries are built and the numeric error code is shown.
            DTRoot.ROOT.ShowMessage("出现错误,错误代码：" + result.Error.ToString());
        }
    }
    #region 连接提示相关

    private void ShowWebLinkTip()
    {
        // Confirming sends the request again, which also arms a new 3-second prompt.
        DTRoot.ROOT.ShowMessage(EMessageBoxType.EMBT_Cancel, "连接超时，是否重新连接").SetConfirmCallbackFunc(delegate()
        {
            // 重新连接
            TryConnectWeb();
        });
    }
    #endregion
}
