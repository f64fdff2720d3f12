/*
 * Builds one list row per achievement task handed in at init and relays refresh and window
 * messages for those rows. InitBaseMoudle makes sure the sprite map and row list exist, then
 * starts Loader. Loader clones ItemComPrefab under Content for each BTaskData.AchievementTask in
 * the data and registers the row in both m_UIComponentList and AchieveItemList. Later, a
 * tmUpAchievementInfoMsg makes UpModuleInfo push code 2 to every row, and module call 6 is passed
 * up to the parent window.
 */
using System.Collections.Generic;
using NL.U3D.UI.WindowFram;
using UIHangarData;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 成就界面
/// </summary>
public class BUIAchievementModule : BUIBaseModule
{
	/// <summary>
	/// Cloned once per achievement task; if it is unassigned, Loader creates no rows at all.
	/// </summary>
	public BUIAWAchievementItemComponent ItemComPrefab;

	public RectTransform Content;

    public Dictionary<int, BDItemInfo> AchieveItemDic;

    public Dictionary<string, Sprite> AchieveSpriteDic;

    /// <summary>
    /// Holds the same rows that Loader adds to m_UIComponentList, kept as their concrete type.
    /// </summary>
    public List<BUIAWAchievementItemComponent> AchieveItemList;

    public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);
        // Both collections are created only while still null, so running init again keeps any
        // sprites and rows already present.
        if (AchieveSpriteDic == null)
        {
            AchieveSpriteDic = new Dictionary<string, Sprite>();
        }

        if (AchieveItemList == null)
        {
            AchieveItemList = new List<BUIAWAchievementItemComponent>();
        }

        StartCoroutine(Loader(_Data));
    }

    private void Start()
    {

    }

    private IEnumerator Loader(object[] _Data)
    {
        if (_Data != null)
        {
            // Elements of any other type, and null elements, are skipped.
            foreach (object tmpObj in _Data)
            {
                if (tmpObj is BTaskData.AchievementTask && ItemComPrefab != null)
                {
                    if (m_UIComponentList != null)
                    {
                        foreach (BUIAWAchievementItemComponent item in m_UIComponentList)
                        {
                            if (item.CurTask == tmpObj)
                            {

                            }
                        }
                    }

                    BUIAWAchievementItemComponent tmpItem = Instantiate(ItemComPrefab);
                    if (tmpItem != null)
                    {
                        if (Content != null)
                        {
                            // Without Content the clone stays at the scene root. After parenting,
                            // scale is reset to one so the parent's scale does not shrink or
                            // stretch the row.
                            tmpItem.transform.SetParent(Content);
                            tmpItem.transform.localScale = Vector3.one;
                        }

                        // Each row gets a one-element array holding only its own task.
                        List<BTaskData.AchievementTask> tmpL = new List<BTaskData.AchievementTask>();
                        tmpL.Add(tmpObj as BTaskData.AchievementTask);
                        tmpItem.OnInit(this, tmpL.ToArray());
                        m_UIComponentList.Add(tmpItem);
                        AchieveItemList.Add(tmpItem);
                    }
                }
            }
        }

        // All rows are built in the same frame; this single yield only ends the coroutine one
        // frame later.
        yield return 1;
    }

    public override void CallUIModuleDo(string _Msg, int _HParam = 0, int _LParam = 0, object[] _Data = null)
    {
        switch ((BUITaskData.BUITaskMsg)_HParam)
        {
            case BUITaskData.BUITaskMsg.tmUpAchievementInfoMsg:
                UpModuleInfo();
                break;
        }
        // The base handler runs for every message, after any refresh.
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
    }


    public override void CallModuleDo(string _Msg, int _HParam, int _LParam, object _Data)
    {
        base.CallModuleDo(_Msg, _HParam, _LParam, _Data);
        switch (_HParam)
        {
            // Only code 6 is forwarded, with an empty message; other codes stop at the base
            // handler.
            case 6:
                if (m_ParentWindow != null)
                {
                    m_ParentWindow.OnModuleCall(this, string.Empty, _HParam, _LParam, _Data);
                }
                else
                {
                    Debug.LogError("m_ParentWindow is null");
                }

                break;
        }
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, 
        int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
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
                comp.CallComponentDo(string.Empty, 2, 0, null);
            }
        }
	}
}
