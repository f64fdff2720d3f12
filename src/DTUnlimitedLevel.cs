/*
 * Desktop window for the unlimited levels. It shows the restart floor, the daily fight count and
 * two costs, lists one reward row per entry from BBase.UnlimitMap, and starts either a normal run
 * (GO) or a restart run (RestartChallenge). OnEnable refreshes the labels, updates reward states
 * up to HighestUnlimitFloor and then rebuilds the rows, so each row shows the updated state. GO
 * and RestartChallenge read their price back from the cost labels and check the daily limit and
 * item 102. They then either spend and load the unlimited-level scene or open one of the two
 * popups.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using NL.U3D.UI.WindowFram;

//------------------------------摘要----------------------------
//  文件名：DTUnlimitedLevel
//  时间：2015.8.28
//------------------------------------------------------------

public class DTUnlimitedLevel : DeskTop
{
    public Text ContinueChallengeFloorTex;
    public Text TowerFightCountTex;
    /// <summary>
    /// Also the price source: GO and RestartChallenge parse the text of CostFight01Tex and
    /// CostFight20Tex.
    /// </summary>
    public Text CostFight01Tex;
    public Text CostFight20Tex;

    public Transform ContentTf;
    public BUILevelDropReward_Unlimited Mod_UnlimitedLevelItemPrefab;

    public BUIUnlimitedLevelConfirmTipModule UnlimitedConfirmTipMod;
    public BUIUnlimitedLevelLackFuelModule UnlimitedLackFuelMod;

    [Header("音效：")]
    public ICSoundEFF Mod_SE_NormalBt;
    public ICSoundEFF Mod_SE_ReturnBt;

    /// <summary>
    /// Rows built by InitUnlimitedLevelReward, destroyed and rebuilt on every OnEnable.
    /// </summary>
    private List<BUILevelDropReward_Unlimited> mUnlimitedLevelItemList;

    void OnEnable()
    {
        if (ContinueChallengeFloorTex!=null)
        {
            ContinueChallengeFloorTex.text = string.Format("从{0}层挑战", BBase.MY.MyMap.RestartUnlimitFloor);
        }
        if (TowerFightCountTex!=null)
        {
            TowerFightCountTex.text = string.Format("{0} / {1}", BBase.MY.CurTowerFightUsedCount, BBase.MY.TowerFightMaxCount);
        }
        // Cost for floor 0 feeds GO; the cost for RestartUnlimitFloor feeds RestartChallenge.
        if (CostFight01Tex!=null)
        {
            CostFight01Tex.text = string.Format("{0}", BBase.GetTowerFightCost(0));
        }
        if (CostFight20Tex != null)
        {
            CostFight20Tex.text = string.Format("{0}", BBase.GetTowerFightCost(BBase.MY.MyMap.RestartUnlimitFloor));
        }

        if (BBase.MY!=null)
        {
            // States are updated before the rows are rebuilt, so each row's InitUnlimitedLevelItem
            // reads the updated state.
            BBase.MY.UpdataUnlimitedRewardState(BBase.MY.MyMap.HighestUnlimitFloor);
        }

        InitUnlimitedLevelReward();
    }

    /// <summary>
    /// Modules get this window as parent before base.Init runs.
    /// </summary>
    protected override IEnumerator<int> Init()
    {
        InitAllUIModule();

        InitMappingNodeList();

        return base.Init();
    }

    public override void InitAllUIModule()
    {
        base.InitAllUIModule();

        if (UnlimitedConfirmTipMod!=null)
        {
            UnlimitedConfirmTipMod.InitBaseMoudle(this, null);
        }
        if (UnlimitedLackFuelMod!=null)
        {
            UnlimitedLackFuelMod.InitBaseMoudle(this, null);
        }
    }

    public override void OnUIModuleCall(BUIBaseModule _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnUIModuleCall(_Who, _Msg, _HParam, _LParam, _Data);

        // _HParam is read as an unlimited-level message type; both listed cases do nothing beyond
        // the base call.
        UIUnlimitedLevelData.UnlimitedLevelMsgType MsgType = (UIUnlimitedLevelData.UnlimitedLevelMsgType)_HParam;
        switch (MsgType)
        {
            case UIUnlimitedLevelData.UnlimitedLevelMsgType.umtConfirmOpen:
                break;

            case UIUnlimitedLevelData.UnlimitedLevelMsgType.umtLackFuelOpen:
                break;

            default:
                break;
        }
    }

    public void GO()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }

        int tmpCost = 0;
        if (CostFight01Tex!=null)
        {
            // int.Parse throws if the label holds anything other than an integer.
            tmpCost = int.Parse(CostFight01Tex.text);
        }
        if (Input.GetKey(KeyCode.LeftControl))
        {
            tmpCost = 0;
        }


        

        // Checks the daily fight limit first, then whether the bag holds tmpCost of item 102. A
        // failed first check shows UnlimitedConfirmTipMod with message 201, and a failed second
        // check shows UnlimitedLackFuelMod with message 301.
        if (BBase.MY.CheckTowerFightCanbeUsed())
        {
            if (BBase.MY.MyBag.IsEnough(102, tmpCost))
            {
                // All bookkeeping runs before the scene load: the count goes up, the item is
                // spent, a tpConsumeFuel task event reports the same amount, and
                // RestartUnlimitLevels is set to false.
                BBase.MY.AddTowerFightCount();
                BBase.MY.MyBag.UseItem(102, tmpCost);
                BBase.MY.TaskEvent(BTaskData.TaskType.tpConsumeFuel, tmpCost);
                BBase.MY.MyMap.RestartUnlimitLevels=false;
                BAScense.Load(BAScense.ScenseType.stUnlimitedLevel, null);
            }
            else if (UnlimitedLackFuelMod != null)
            {
                UnlimitedLackFuelMod.CallUIModuleDo(string.Empty, 301, 0, null);
            }
        }
        else if (UnlimitedConfirmTipMod!=null)
        {
             UnlimitedConfirmTipMod.CallUIModuleDo("今日挑战次数已经达到本日上限", 201, 0, null);
        }

        
    }

    /// <summary>
    /// Same flow as GO, but the price is the restart-floor cost and RestartUnlimitLevels is set to
    /// true.
    /// </summary>
    public void RestartChallenge()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }

        int tmpCost = 0;
        if (CostFight20Tex != null)
        {
            tmpCost = int.Parse(CostFight20Tex.text);
        }
        if (BBase.MY.CheckTowerFightCanbeUsed())
        {
            if (BBase.MY.MyBag.IsEnough(102, tmpCost))
            {
                BBase.MY.AddTowerFightCount();
                BBase.MY.MyBag.UseItem(102, tmpCost);
                BBase.MY.TaskEvent(BTaskData.TaskType.tpConsumeFuel, tmpCost);
                BBase.MY.MyMap.RestartUnlimitLevels = true;
                BAScense.Load(BAScense.ScenseType.stUnlimitedLevel, null);
            }
            else if (UnlimitedLackFuelMod != null)
            {
                UnlimitedLackFuelMod.CallUIModuleDo(string.Empty, 301, 0, null);
            }
        }
        else if (UnlimitedConfirmTipMod != null)
        {
            UnlimitedConfirmTipMod.CallUIModuleDo("今日挑战次数已经达到本日上限", 201, 0, null);
        }
    }

    public void Return()
    {
        if (Mod_SE_ReturnBt != null) {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_ReturnBt);
        }
        // Returns by opening the mode window through DTRoot.
        DTRoot.OPEN(EDTWindowType.EDT_MS_Mode);


    }
    /// <summary>
    /// Destroys the earlier rows, then instantiates one Mod_UnlimitedLevelItemPrefab per non-null
    /// BUReward from BBase.UnlimitMap; each row sets itself up and registers its floor with
    /// BBase.MY.
    /// </summary>
    public void InitUnlimitedLevelReward()
    {
        if (mUnlimitedLevelItemList==null)
        {
            mUnlimitedLevelItemList = new List<BUILevelDropReward_Unlimited>();
        }
        if (mUnlimitedLevelItemList.Count>0)
        {
            foreach (var item in mUnlimitedLevelItemList)
            {
                if (item == null)
                {
                    continue;
                }
                // Destroy is deferred to the end of the frame, and the list is cleared at once so
                // that only the new rows are tracked.
                Object.Destroy(item.gameObject);
            }
            mUnlimitedLevelItemList.Clear();
        }

        // A null dictionary leaves the window with no rows.
        Dictionary<string, BUReward> tmpMap = BBase.UnlimitMap.GetUnlimitedMapRewardDic();
        if (tmpMap==null)
        {
            return;
        }
        if (Mod_UnlimitedLevelItemPrefab==null&&ContentTf==null)
        {
            return;
        }


        // Row order follows the dictionary's enumeration order, not the floor number.
        foreach (var item in tmpMap)
        {
            if (item.Value == null)
            {
                continue;
            }
            BUILevelDropReward_Unlimited tmpReward = Instantiate(Mod_UnlimitedLevelItemPrefab);
            if (tmpReward != null)
            {
                // InitUnlimitedLevelItem parents the row under ContentTf and resets its local
                // transform.
                tmpReward.InitUnlimitedLevelItem(ContentTf, item.Value);
                mUnlimitedLevelItemList.Add(tmpReward);
            }
        }
    }
}
