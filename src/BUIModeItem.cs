/*
 * Shows one game mode as a list entry and keeps it in step with the server. ShowActiveNode fills
 * the entry from key/value data: its icons, its texts, the seconds remaining, whether it is open,
 * and its type. RemainRun then reschedules itself to count those seconds down. When the count goes
 * below zero, the entry asks the server for fresh data. OnSelected marks the next successful
 * response so that it also enters the mode, or says the mode is not open yet.
 */
using NL;
using NL.Message;
using NL.U3D.UI.WindowFram;
using NL.Web;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BUIModeItem : MonoBehaviour
{
    public Color ColorOpened = Color.white;
    public Color ColorClosed = Color.cyan;
    public Color ColorDisable = Color.red;

    //UI组件
    public ICWebImage ICON;
    public ICWebImage Header;
    public ICWebImage Footer;

    public Text txCaption;
    public Text txDesc;
    public Text txRemain;

    public Image ImgMain;
    public Image ImgAssit;

    //参数
    public string ID;
    public string Name;
    /// <summary>
    /// Seconds until the mode closes if it is open, or until it opens if it is closed. RemainRun
    /// lowers it by elapsed whole seconds, and each server response replaces it.
    /// </summary>
    public int Remain;

    public bool IsOpen = true;
    public string ActiceType;
    
    private int mNowRemain;
    /// <summary>
    /// The whole second of Time.time at the last countdown step. Both ends are truncated the same
    /// way, so fractions are not lost over time: last 10, now 11.7 takes 1, then now 12.9 takes 1
    /// more.
    /// </summary>
    private int lastRemainTime;
    /// <summary>
    /// Set only by OnSelected and cleared once a response arrives, so an ordinary refresh never
    /// enters the mode.
    /// </summary>
    private bool __HasEnterCommand;

    private static Dictionary<string, int> mb;

    private void Start()
    {
        // Seeded before the first tick so that the first decrement measures from Start.
        lastRemainTime = (int)Time.time;
        // Starts the self-rescheduling countdown loop; each RemainRun run queues the next one.
        Invoke("RemainRun", 1);
    }

    private void OnEnable()
    {
        // On the first enable ID is usually still empty, so Request returns without sending
        // anything.
        Request();
    }

    public void ShowActiveNode(NLIni _info)
    {
        ID = _info["id"].AsString;
        Name = _info["name"].AsString;

        if (ICON != null)
            ICON.LoadImage(_info["icon"].AsString);
        if (Header != null)
            Header.LoadImage(_info["res1"].AsString);
        if (Footer != null)
            Footer.LoadImage(_info["res2"].AsString);

        if (txCaption != null)
            txCaption.text = _info["name"].AsString;
        if (txDesc != null)
            txDesc.text = _info["desc"].AsString;

        Remain = _info["remain"].AsInt;
        // Only the value "1" counts as open; any other value shows the mode as closed.
        IsOpen = _info["opened"] == (nill)"1";
        ActiceType = _info["type"].AsString;

        // Only the colours change here; the remaining-time text is refreshed by the countdown.
        UpdateUI();
    }

    //刷新界面
    private void UpdateUI()
    {
        if (IsOpen)
        {
            if (ImgMain != null)
                ImgMain.color = ColorOpened;
            if (ImgAssit != null)
                ImgAssit.color = ColorOpened;
            if (txRemain != null)
                txRemain.color = Color.red;
        }
        else
        {
            if (ImgMain != null)
                ImgMain.color = ColorClosed;
            if (ImgAssit != null)
                ImgAssit.color = ColorClosed;
            if (txRemain != null)
                txRemain.color = Color.green;
        }
    }

    private void RemainRun()
    {
        // Example: Remain 605, last 100, now 161 after a 60-second wait gives Remain 544 and last
        // 161.
        Remain -= (int)Time.time - lastRemainTime;
        lastRemainTime = (int)Time.time;

        // Past zero the state is stale, so fresh data is fetched and checks continue every second;
        // if the server still returns a negative value, another request goes out each second.
        if (Remain < 0)
        {
            Request();
            Invoke("RemainRun", 1);
            return;
        }

        UpdateRemainText();

        // Long waits are checked once a minute, because the text above 600 seconds shows no
        // seconds.
        if (Remain > 600)
            Invoke("RemainRun", 60);
        else
            Invoke("RemainRun", 1);
    }

    private void UpdateRemainText()
    {
        if (txRemain == null)
            return;

        string msg;
        if (IsOpen)
        {
            // When open for over two hours the text is empty. Example: open with 3725 gives 1 hour
            // 2 minutes; closed with 450 gives 7 minutes 30 seconds.
            if (Remain > 2 * 3600)
                msg = string.Format("");
            else if (Remain > 3600)
                msg = string.Format("在{0}小时，{1}分钟后关闭 ", Remain / 3600, Remain % 3600 / 60);
            else if (Remain > 600)
                msg = string.Format("还有{0}分钟,模式将关闭。 ", Remain % 3600 / 60);
            else
                msg = string.Format("关闭倒计时:{0}分钟{1}秒。 ", Remain % 3600 / 60, Remain % 60);
        }
        else
        {
            if (Remain > 3600)
                msg = string.Format("在{0}小时，{1}分钟后开启 ", Remain / 3600, Remain % 3600 / 60);
            else if (Remain > 600)
                msg = string.Format("还有{0}分钟,模式将开启。 ", Remain % 3600 / 60);
            else
                msg = string.Format("马上开启，还有{0}分钟{1}秒 ", Remain % 3600 / 60, Remain % 60);
        }

        // The text is assigned only when it changed, so an unchanged countdown causes no UI text
        // update.
        if (string.Compare(msg, txRemain.text) != 0)
            txRemain.text = msg;
    }

    //从服务器获取
    public void Request()
    {
        if (string.IsNullOrEmpty(ID))
            return;

        // Queries the "Active" service for this ID, passing the player's highest level as
        // progress.
        ICWebRequester requester = new ICWebRequester(
        "Active",
        new ICWebCallBack(OnResponse), "_id", ID, "_progress", BBase.MY.MyMap.HighestLevel.ToString());
        ICWebCenter.Request(requester);
    }

    public void OnSelected()
    {
        __HasEnterCommand = true;
        Request();
    }

    private void OnResponse(string url, NWResult result)
    {
        if (result == null)
            return;

        if (result.Error == 0)
        {
            // The response body is read as newline-separated key/value lines and goes through the
            // same path as the initial data.
            NLIni ini = new NLIni(result.ResultText, '\n');
            ShowActiveNode(ini);

            if (__HasEnterCommand)
            {
                // Uses IsOpen as just refreshed by ShowActiveNode, not the possibly stale value
                // shown before.
                if (IsOpen == true)
                    Enter();
                else
                    DTRoot.ROOT.ShowMessage("模式还未开启.");

                __HasEnterCommand = false;
            }
        }
        else
        {
            // On an error the pending enter is dropped and the server's log text is shown.
            __HasEnterCommand = false;
            DTRoot.ROOT.ShowMessage(result.Log);
        }
    }

    private void Enter()
    {
        // Type "1" opens the unlimited window and "2" loads the killing-battle scene; every other
        // type does nothing.
        switch (ActiceType)
        {
            case "0": { }
                break;
            case "1": 
                DTRoot.OPEN(EDTWindowType.EDT_MS_Unlimited);
                break;
            case "2":
                BAScense.Load(BAScense.ScenseType.stKillingBattle, null);
                break;
            case "3":
                break;
            default: { }
                break;
        }
    }

    void FixedUpdate()
    { }
}
