/*
 * Updates the hangar's plane info panel when the module receives hmtUpPlaneShow. It sets the rank
 * icon, rarity effects, highlight objects and combat point, then forwards the data to the
 * attribute and description components found at init. The payload is a four-element array [BHRole,
 * BMyRole, BHFighter, BMyFighter], and nothing changes when the BHFighter is null. Rank icons are
 * loaded once per rank string through BResourcesManager and kept in a dictionary for later calls.
 * InitBaseMoudle must run before any message so that the child components are known.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 飞机信息
/// </summary>
public class BUIHangarPlaneInfoMod : BUIBaseModule
{
    public Image PlaneRankImg = null;
    public Text PlaneCombatPoint = null;
    /// <summary>
    /// Rarity effects by index: 0 for rank B, 1 for A and 2 for S. The switch indexes them
    /// directly, so a set array needs three entries.
    /// </summary>
    public GameObject[] EFFRarityArr = null;
    public GameObject HighLightGo = null;
    public GameObject HighLightEdgeGo = null;

    private BUIHangarPlaneAttributeCom mPlaneAttributeCom = null;
    private BUIHangarPlaneDescriptionCom mPlaneDescriptionCom = null;

    /// <summary>
    /// Rank sprites keyed by rank string and created on first use, so "b" and "B" are separate
    /// keys.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, Sprite> mRankImgDic = null;

    protected override void Awake()
    {
        base.Awake();
    }

    public override void InitBaseMoudle(NL.U3D.UI.WindowFram.WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);
        // The lookups happen once; if either component is missing, its step in UpPlaneShowMsg is
        // skipped.
        mPlaneAttributeCom = GetComponentWithType<BUIHangarPlaneAttributeCom>();
        mPlaneDescriptionCom = GetComponentWithType<BUIHangarPlaneDescriptionCom>();
    }

    #region 继承方法

    public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);

        // Only hmtUpPlaneShow is handled here; other types reach only the base.
        switch ((UIHangarData.HangarMsgType)_HParam)
        {
            //刷新显示
            case UIHangarData.HangarMsgType.hmtUpPlaneShow:
                UpPlaneShowMsg(_Data);
                break;
        }
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
    }

    #endregion
    #region 内部方法

    #region 更新右边的飞机属性信息显示

    /// <summary>
    /// 更新界面的消息
    /// </summary>
    /// <param name="_Data"></param>
    void UpPlaneShowMsg(object[] _Data)
    {
        if (_Data != null)
        {
            var tmpHRole = _Data[0] as BHRole;
            var tmpMyRole = _Data[1] as BMyRole;
            var tmpHFighter = _Data[2] as BHFighter;
            var tmpMyFighter = _Data[3] as BMyFighter;

            if (tmpHFighter != null)
            {
                if (mRankImgDic == null)
                    mRankImgDic = new System.Collections.Generic.Dictionary<string, Sprite>();

                if (PlaneRankImg != null)
                {
                    

                    // A cached sprite is applied at once. Otherwise the icon is loaded
                    // asynchronously from the Icon group as "Rank_" plus the rank, e.g. Rank_S.
                    if (mRankImgDic.ContainsKey(tmpHFighter.rank))
                    {
                        PlaneRankImg.sprite = mRankImgDic[tmpHFighter.rank];
                    }
                    else
                    {
                        BResourcesManager.GetCloneRes("Icon", "Rank_" + tmpHFighter.rank, (BResourcesData _ResData) =>
                        {
                            var tmpSprIL = _ResData.GetRes<Sprite>();
                            if (tmpSprIL != null)
                            {
                                PlaneRankImg.sprite = tmpSprIL;

                                // The key is checked again inside the callback because several
                                // loads for the same rank can be in flight before the first
                                // completes, and Dictionary.Add throws on a duplicate key.
                                if (!mRankImgDic.ContainsKey(tmpHFighter.rank))
                                {
                                    mRankImgDic.Add(tmpHFighter.rank, tmpSprIL);
                                }
                            }
                        });
                    }
                }

                // Every rarity effect and both highlights are switched off first, so the rank
                // switch below only has to turn on what the new rank needs.
                if (EFFRarityArr != null)
                {
                    foreach (var item in EFFRarityArr)
                    {
                        if (item.activeInHierarchy)
                        {
                            item.SetActive(false);
                        }
                    }
                }
                if (HighLightGo != null && HighLightGo.activeInHierarchy)
                {
                    HighLightGo.SetActive(false);
                }
                if(HighLightEdgeGo != null && HighLightEdgeGo.activeInHierarchy)
                {
                    HighLightEdgeGo.SetActive(false);
                }
               
                // Matching ignores case only for these letters. C and any other rank leave
                // everything off, and only S also lights the two highlight objects.
                switch (tmpHFighter.rank)
                {
                    case "c":
                    case "C":
                        break;
                    case "b":
                    case "B":
                        if(EFFRarityArr!=null && !EFFRarityArr[0].activeInHierarchy)
                        {
                            EFFRarityArr[0].SetActive(true);
                        }
                        break;
                    case "a":
                    case "A":
                        if (EFFRarityArr != null && !EFFRarityArr[1].activeInHierarchy)
                        {
                            EFFRarityArr[1].SetActive(true);
                        }
                        break;
                    case "s":
                    case "S":
                        if (EFFRarityArr != null && !EFFRarityArr[2].activeInHierarchy)
                        {
                            EFFRarityArr[2].SetActive(true);
                        }
                        if (HighLightGo != null && !HighLightGo.activeInHierarchy)
                        {
                            HighLightGo.SetActive(true);
                        }
                        if (HighLightEdgeGo != null && !HighLightEdgeGo.activeInHierarchy)
                        {
                            HighLightEdgeGo.SetActive(true);
                        }
                        break;
                }

                if (tmpMyFighter != null)
                {
                    if (PlaneCombatPoint != null)
                    {
                        // Format f0 rounds to a whole number, so 1234.6 shows as 1235. Without
                        // player fighter data the text is cleared.
                        PlaneCombatPoint.text = tmpMyFighter.FighterCombatPoint.ToString("f0");
                    }
                }
                else
                {
                    if (PlaneCombatPoint != null)
                    {
                        PlaneCombatPoint.text = string.Empty;
                    }
                }

                // The attribute component gets its own two-element [BHFighter, BMyFighter] array
                // for display op 1, while the description component receives the original
                // four-element payload.
                System.Collections.Generic.List<object> _Para = new System.Collections.Generic.List<object>();
                _Para.Add(tmpHFighter);
                _Para.Add(tmpMyFighter);
                if (mPlaneAttributeCom != null)
                {
                    mPlaneAttributeCom.CallComponentDo(string.Empty, 1, 0, _Para.ToArray());
                }

                if (mPlaneDescriptionCom != null)
                {
                    mPlaneDescriptionCom.CallComponentDo(string.Empty, 1, 0, _Data);
                }
            }
        }
    }

    #endregion

    #endregion
}
