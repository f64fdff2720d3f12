/*
 * Draws the chest progress bar from the chest list and the player's current grade: fill segments,
 * node markers and count labels, with each chest button bound to its index. InitBaseMoudle fetches
 * the list once, binds the buttons and draws. Later redraws come from the daily-info message.
 * Messages from its components are passed up to the parent window.
 */
using UnityEngine;
using NL.U3D.UI.WindowFram;
using BTaskData;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 类名：宝箱进度条模块
/// 作用：管理宝箱进度条子项
/// </summary>
public class BUIAWTaskChestProgressModule : BUIBaseModule
{
    /// <summary>
    /// Chest buttons reach the chest popup through this window.
    /// </summary>
    public BUIAchievementWindow m_Owner;

    public List<BUIComFillImage> ProcessFillImageList;

    public List<Image> ProcessNodeImageList;

    public Text[] CountMsgs;
    public BUIOpenChestBtn[] GetGiftButtons;

	public List<ChestGift> ChestMsgList;

    public BUIAchievementWindow Owner
    {
        get { return m_Owner; }
        set { m_Owner = value; }
    }

    protected override void Awake()
    {
        base.Awake();

        if(Owner == null)
        {
            // Searched for in parent objects when not set in the inspector.
            Owner = this.GetComponentInParent<BUIAchievementWindow>();
        }
    }

    public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data)
    {

        base.InitBaseMoudle(_ParentWindow, _Data);
		// A list already set in the inspector is kept; only a null or empty one is fetched.
		if (ChestMsgList == null || ChestMsgList.Count == 0) 
		{
			ChestMsgList = BBase.MY.GetChestList();
		}

        if (GetGiftButtons != null)
        {
            // Index i ties button i to chest i in the list.
            for (int i = 0; i < Mathf.Min(ChestMsgList.Count, GetGiftButtons.Length); i++)
            {
                GetGiftButtons[i].InitButton(this,i);
            }
        }

        UpInfo();

    }

    public override void CallUIModuleDo(string _Msg, int _HParam = 0, int _LParam = 0, object[] _Data = null)
    {
        // Here the base runs before the refresh.
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);

        switch ((BUITaskData.BUITaskMsg)_HParam)
        {
            case BUITaskData.BUITaskMsg.tmUpDailyInfoMsg:

                UpInfo();

                break;

        }
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {

        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);

        if (m_ParentWindow != null)
        {
            // Component messages go up to the window as well as to the base.
            m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
        }

    }

    //刷新页面数据
    public void UpInfo()
    {

		if (ChestMsgList == null) 
		{
			return;
		}

        UpProcessData();
    }


    private void UpProcessData()
    {
		if (ChestMsgList == null) 
		{
			return;
		}
           
        float tmpCurProgress = BBase.MY.GetCurGrade();     //当前积分
        if (CountMsgs != null)
        {
			// Each label shows the grade needed for that chest.
			for (int i = 0; i < Mathf.Min(ChestMsgList.Count, CountMsgs.Length); i++)
            {
				CountMsgs[i].text = ChestMsgList[i].ActiveChestGiftCount.ToString();
            }
        }

        if (ProcessFillImageList != null)
        {
            
			int tmpMax = Mathf.Min(ProcessFillImageList.Count, ChestMsgList.Count);		//计算当前有效段数

            // Segment i fills over the range from the previous chest's threshold up to its own.
            int tmpLastValue = 0;                             //前置标记，用于确认中间段的积分区间

            // With thresholds 20, 50 and 100 and a grade of 35, segment 0 is full, segment 1 gets
            // (35-20)/(50-20)=0.5, and segment 2 stays empty.
            for (int i = 0; i < tmpMax; i++)
            {
				if (tmpCurProgress <= tmpLastValue)
                {
					ProcessFillImageList[i].SetFillAmount(0);

                }
				else if (tmpLastValue < tmpCurProgress && tmpCurProgress < ChestMsgList[i].ActiveChestGiftCount)
                {
					float tmpFillAmount = (float)(tmpCurProgress - tmpLastValue) / (float)(ChestMsgList[i].ActiveChestGiftCount - tmpLastValue );
					ProcessFillImageList[i].SetFillAmount(tmpFillAmount);
                }
                else
                {
					ProcessFillImageList[i].SetFillAmount(1);
                }
				tmpLastValue = ChestMsgList[i].ActiveChestGiftCount;
            }
        }
        if(ProcessNodeImageList != null)
        {
			for(int i =0;i< Mathf.Min(ProcessNodeImageList.Count,ChestMsgList.Count);i++)
            {
				// A node turns on only when the grade is strictly above its threshold; a grade
				// equal to it leaves the node off even though the segment is full.
				if (tmpCurProgress <= ChestMsgList[i].ActiveChestGiftCount)
                {
                    ProcessNodeImageList[i].gameObject.SetActive(false);
                }
                else
                {
                    ProcessNodeImageList[i].gameObject.SetActive(true);
                }
            }
        }


    }
}
