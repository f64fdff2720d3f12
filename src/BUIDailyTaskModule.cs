/*
 * Fills a list with one row per daily task and keeps those rows refreshed. Loader clones
 * DailyItemComPrefab under Content for each BTaskData.DailyTask and yields a frame after each row.
 * It then waits 0.1 s and calls UpModuleInfo, which sends code 1 to every row; a later
 * tmUpDailyInfoMsg triggers the same refresh. Clicks from a BUIOpenChestBtn child are passed up to
 * the parent window.
 */
using System.Collections.Generic;
using NL.U3D.UI.WindowFram;
using UIHangarData;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BUIDailyTaskModule : BUIBaseModule {

	public BUIAWTaskItemComponent DailyItemComPrefab;

	public RectTransform Content;

    public BUIAWTaskChestProgressModule ChestProgress;

    protected override void Awake()
    {
        base.Awake();
        // When none is set in the inspector, falls back to the first chest progress module found
        // on this object or its children.
        if (ChestProgress == null)
        {
            ChestProgress = GetComponentInChildren<BUIAWTaskChestProgressModule>();
        }
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam,
       int _LParam, object[] _Data)
    {
        if (_Who is BUIOpenChestBtn)
        {
            // The chest button's codes are forwarded but its data is dropped; the base handler
            // still runs afterwards.
            m_ParentWindow.OnUIModuleCall(this,string.Empty,_HParam, _LParam, null);
        }
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
    }

	public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data)
	{
		base.InitBaseMoudle (_ParentWindow, _Data);
		StartCoroutine(Loader(_Data));
	}

	private IEnumerator Loader(object[] _Data)
	{
		if(_Data!=null)
		{
			foreach(object tmpObj in _Data)
			{
                if (tmpObj is BTaskData.DailyTask && DailyItemComPrefab != null)
				{
					BUIAWTaskItemComponent tmpItem = Instantiate(DailyItemComPrefab);
					
					if(tmpItem!=null)
					{
						if(Content!=null)
						{
							tmpItem.transform.SetParent(Content);
							tmpItem.transform.localScale = Vector3.one;
						}
						
						List<BTaskData.DailyTask> tmpL = new List<BTaskData.DailyTask>(); 
						tmpL.Add(tmpObj as BTaskData.DailyTask);
                        
						tmpItem.OnInit(this,tmpL.ToArray());
						m_UIComponentList.Add(tmpItem);
                        // Building one row per frame spreads the cost of cloning over several
                        // frames.
                        yield return 1;
					}
				}
			}
		}

        // The refresh runs once, 0.1 s after the last row is built, so every row made above
        // receives code 1.
        yield return new WaitForSeconds(0.1f);
        UpModuleInfo();
	}

	public override void CallUIModuleDo(string _Msg, int _HParam = 0, int _LParam = 0, object[] _Data = null)
	{
		switch((BUITaskData.BUITaskMsg)_HParam)
		{
		case BUITaskData.BUITaskMsg.tmUpDailyInfoMsg:
            UpModuleInfo();
			break;
		}
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
	}
	
	public void UpModuleInfo()
	{
        if (m_UIComponentList == null)
        {
            return;
        }
        foreach (BUIBaseComponent comp in m_UIComponentList)
        {
            if (comp != null)
            {
                comp.CallComponentDo(string.Empty, 1, 0, null);
            }
        }
	}
}
