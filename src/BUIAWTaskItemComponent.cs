/*
 * Shows one daily task row. UpInfo reads the DailyTask and its config from BBase.TaskCenter, fills
 * in the icon, name, description and progress, and switches between the progress count with a go
 * button and a finished mark. GetDailyType points the go button at the window linked to the task
 * type. OnInit refreshes after a 0.3 s delay, while the daily-info message refreshes at once.
 */
using UnityEngine;

using NL.U3D.UI.WindowFram;
using BTaskData;

/// <summary>
/// 类名：每日任务子项
/// 作用：显示每日任务信息
/// </summary>
public class BUIAWTaskItemComponent : BUIBaseComponent
{
    public UnityEngine.UI.Image TaskIconImg;
    public UnityEngine.UI.Text TxTaskName;
    public UnityEngine.UI.Text TxTaskDescription;
    public UnityEngine.UI.Text TxTaskCurrentCount;

    public GameObject FinishedGo;

    public DailyTask CurTask;
    public string m_FolderName;

    public string FolderName
    {
        get { return m_FolderName; }
        set { m_FolderName = value; }
    }

    /// <summary>
    /// Found in child objects in Awake when not assigned.
    /// </summary>
    public BUIGoCompleteMission m_GoComplete;
    public BUIGoCompleteMission GoComplete
    {
        get { return m_GoComplete; }
        set { m_GoComplete = value; }
    }

    private void Awake()
    {
        // An empty folder name falls back to Icon.
        if (FolderName == string.Empty)
        {
            FolderName = "Icon";
        }
        if (GoComplete == null)
        {
            GoComplete = this.GetComponentInChildren<BUIGoCompleteMission>();
            
        }
        
    }

    //初始化按钮
    public override void OnInit(BUIBaseModule _ParentModule, object[] _Data)
    {
        base.OnInit(_ParentModule, _Data);
        // If the first data entry is not a DailyTask, CurTask stays unchanged.
        if (_Data != null && _Data.Length > 0 && _Data[0] is DailyTask)
        {
            CurTask = (DailyTask)_Data[0];
        }
        // Invoke calls by method name, so renaming UpInfo breaks this call without a compile
        // error.
        this.Invoke("UpInfo", 0.3f);
    }

    //消息处理
    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        // Only the daily-info message refreshes the row; all messages reach the base.
        switch ((BUITaskData.BUITaskMsg)_HParam)
        {
            case BUITaskData.BUITaskMsg.tmUpDailyInfoMsg:

                UpInfo();

                break;

        }

        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);

    }

    //刷新当前任务信息
    public void UpInfo()
    {
        if (CurTask != null)
        {

            //找寻当前任务所属领域

            IFDaily tmpData = BBase.TaskCenter.GetDailyData(CurTask.Key);
            // Runs before the null check below, because GetDailyType returns early on null by
            // itself.
            GetDailyType(tmpData);
            if (tmpData != null)
            {
                if (TaskIconImg != null)
                {
                    BResourcesManager.GetCloneRes(FolderName, tmpData.Res,
                        (_Data) =>
                        {
                            if (_Data != null)
                            {
                                TaskIconImg.sprite = _Data.GetRes<UnityEngine.Sprite>();
                            }
                        });
                }

                if (TxTaskCurrentCount != null)
                {
                    TxTaskCurrentCount.text = CurTask.CurConditionVaule + "/" + tmpData.ConditionValue;
                }

                if (TxTaskDescription != null)
                {
                    if (!TxTaskDescription.text.Equals(tmpData.Desc))
                    {
                        TxTaskDescription.text = tmpData.Desc;
                    }

                }

                if (TxTaskName != null)
                {
                    if (!TxTaskName.text.Equals(tmpData.Name))
                    {
                        TxTaskName.text = tmpData.Name;
                    }

                }

            }

            //任务状态变化
            if (CurTask.CurGiftState != GiftState.gsFinished)
            {
                // This part runs even when the config is missing. Any state other than finished
                // shows the count and the go button and hides the finished mark.
                TxTaskCurrentCount.gameObject.SetActive(true);

                FinishedGo.gameObject.SetActive(false);

                GoComplete.gameObject.SetActive(true);
            }
            else
            {
                // The finished state shows only the finished mark.
                TxTaskCurrentCount.gameObject.SetActive(false);

                FinishedGo.gameObject.SetActive(true);

                GoComplete.gameObject.SetActive(false);
            }


        }

    }

    private void GetDailyType(IFDaily _Daily)
    {
        if (_Daily == null)
        {
            return;
        }

        // Types 8 and 9 both open the store, and 6 and 14 both open the mode window. A type code
        // with no case leaves GoType as it was, so the button keeps its earlier target.
        switch(_Daily.Type)
        {
            case 8:         //转炉

                GoComplete.GoType = EDTWindowType.EDT_MS_Store;
                break;
            case 4:         //升级
                GoComplete.GoType = EDTWindowType.EDT_MS_Map;
                break;
            case 16:        //购买金币
                GoComplete.GoType = EDTWindowType.EDL_MS_CoinStore;
                break;
            case 15:        //购买点卷
                GoComplete.GoType = EDTWindowType.EDL_MS_FuelStore;
                break;
            case 9:         //购买道具（商店）
                GoComplete.GoType = EDTWindowType.EDT_MS_Store;
                break;
            case 14:        //续关
                GoComplete.GoType = EDTWindowType.EDT_MS_Mode;
                break;
            case 6:         //单人模式
                GoComplete.GoType = EDTWindowType.EDT_MS_Mode;
                break;
            case 10:
                GoComplete.GoType = EDTWindowType.EDT_MS_Ligeance;
                break;
        }
        
    }
}
