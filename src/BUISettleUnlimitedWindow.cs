/*
 * Runs the settlement window shown after an unlimited tower run. Start launches a coroutine that
 * gathers the level drops and hands them to the drop display. OnEnable fills the floor labels
 * through the reward module and writes both challenge costs. The button handlers exit the game,
 * buy an ultra enhancement through a purchase callback, or spend item 102 to start the next
 * challenge. The two cost labels also store the costs: OnEnable writes each cost as a number, and
 * the challenge handlers parse that text back, so OnEnable must have filled the labels first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class BUISettleUnlimitedWindow : NL.U3D.UI.WindowFram.DeskTop
{
    /// <summary>
    /// Found and initialized in InitAllUIModule. OnEnable calls into it directly, so it must be
    /// present by then.
    /// </summary>
    public BUISettleUnlimitedRewardMod RewardModule;

    public Button HangarBtn;
    public Button UltraEnhanceBtn;
    public Button ReturnBtn;
    public Button ChallengeBtn;
    public Button RestartChallengeBtn;
    public Text TxUltraEnhanceDiamCost;
    public Text TxContinueChallengeFloor;
    /// <summary>
    /// Holds the numeric cost that OnChallenge reads back. OnEnable writes it from the restart
    /// floor.
    /// </summary>
    public Text TxChallengeCost;
    /// <summary>
    /// Holds the numeric cost that OnRestartChallenge reads back. OnEnable writes it from
    /// GetTowerFightCost(0).
    /// </summary>
    public Text TxRestartChallengeCost;
    public Text TxCurTowerCount;
    public BUISettleDropCom LevelDropReward;

    public ICSoundEFF Mod_SE_Click;
    public ICSoundEFF Mod_SE_Return;

    public BUISettleUnlimitedWindow()
        :
        base()
    {
        
    }

    public void Awake()
    {
    }

    private void Start()
    {
        // Start runs once per object, so the drops are gathered only once, even if the window is
        // disabled and enabled again.
        StartCoroutine(Settle());
    }

	private IEnumerator Settle()
	{
		// tmpYes is cleared at the end of the first pass, so the while body runs exactly once.
		bool tmpYes = true;
		List<BDItemGroup> tmpItemGroupList;
	    // One group collects the items of every level group, so the display receives a single
	    // combined list.
	    BDItemGroup tmpItemGroup = new BDItemGroup(); 
		while (tmpYes)
		{
			tmpItemGroupList = BGCenter_Unlimited.UnlimitedCenter.LevelDrops ;
			if(tmpItemGroupList != null)
			{
				for(int i = 0; i < tmpItemGroupList.Count; i++)
				{
					// Null entries are skipped and do not cause the 0.1 s wait.
					if(tmpItemGroupList[i] == null)
					{
						continue;
					}

				    foreach (BDItemData itemData in tmpItemGroupList[i].AsArry)
				    {
				        tmpItemGroup.AddItem(itemData.ID , itemData.Count);
				    }
					// The coroutine waits 0.1 s after each non-null group. With 5 groups, the drop
					// list appears after about 0.5 s.
					yield return new WaitForSeconds(0.1f);					
				}
			
			}	
			tmpYes = false;
			// This runs even when LevelDrops is null, in which case the display receives an empty
			// group.
			OnLevelDrop(tmpItemGroup , LevelDropReward);
			yield return null;
		}
	}

	private void OnLevelDrop(BDItemGroup _Group, BUISettleDropCom _UILevelDropReward)
	{
		if (_UILevelDropReward == null)
		{
			return;
		}
		_UILevelDropReward.InitDropItemList(_Group);
	}

    protected override IEnumerator<int> Init()
    {
        // The modules are set up before the base Init sequence continues.
        InitAllUIModule();
        return base.Init();
    }

    public override void InitAllUIModule()
    {
        base.InitAllUIModule();
        // Replaces whatever the inspector field held with the module found on this window.
        RewardModule = this.GetModuleByType<BUISettleUnlimitedRewardMod>();
        if (RewardModule != null)
        {
            RewardModule.InitBaseMoudle(this);
        }
    }

    void OnEnable()
    {
        int curFloor = BGCenter_Unlimited.UnlimitedCenter.CurrentUnlimitFloor;
        int TowerFloor = BBase.MY.MyMap.HighestUnlimitFloor;
        // The message has the form "current;highest", for example "7;15". HParam 1 goes along with
        // it.
        RewardModule.CallUIModuleDo(string.Format("{0};{1}", curFloor, TowerFloor), 1);
        if (TxContinueChallengeFloor != null)
        {
            TxContinueChallengeFloor.text = string.Format("从{0}层挑战", BBase.MY.MyMap.RestartUnlimitFloor);
        }
        if (TxChallengeCost != null)
        {
            // The cost for resuming from the restart floor. The restart-from-start cost below uses
            // floor 0.
            TxChallengeCost.text = string.Format("{0}", BBase.GetTowerFightCost(BBase.MY.MyMap.RestartUnlimitFloor));
        }
        if (TxRestartChallengeCost != null)
        {
            TxRestartChallengeCost.text = string.Format("{0}", BBase.GetTowerFightCost(0));
        }
        if (TxCurTowerCount != null)
        {
            // Shows the used count over the maximum count, for example "2 / 5".
            TxCurTowerCount.text = string.Format("{0} / {1}", BBase.MY.CurTowerFightUsedCount, BBase.MY.TowerFightMaxCount);
        }
    }

    public void OnHangar()
    {
        BGCenter.Exit();
        BBase.MY.DefaultWindow = EDTWindowType.EDT_MS_Hangar;
        if (Mod_SE_Click != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Click);
        }
    }

    public void OnUltraEnhance()
    {
        if (Mod_SE_Click != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Click);
        }

        // The price comes from the current fighter. SellBack_SI receives the purchase outcome.
        BMyFighter curFighter = BBase.MY.NowMyRole.NowFighter;
        BBase.MY.BuyEnhanceNNBBB(curFighter.UltraEnhanceRMBCost, SellBack_SI);
    }

    /// <summary>
    /// On a successful purchase, applies the ultra enhancement to the current fighter and shows a
    /// message that depends on the result. Result values not listed, and failed purchases, do
    /// nothing.
    /// </summary>
    void SellBack_SI(bool _IsSellOK, BDItemGroup _ig)
    {
        if (_IsSellOK)
        {
            
            BuyResultType tmpBuyResultType = BBase.MY.UpgradeCenter.UltraEnhanceFighter(BBase.MY.NowMyRole.NowFighter.PlaneID);
            switch (tmpBuyResultType)
            {
                case BuyResultType.brtDataError:
                    Debug.LogWarning("DataError");
                    break;
                case BuyResultType.brtNoEnoughDiam:
                    DTRoot.ROOT.ShowMessage("钻石不足");
                    break;
                case BuyResultType.brtSuccess:
                    DTRoot.ROOT.ShowMessage("强化成功");
                    break;
            }
        }
        else
        {
        }
    }

    public void OnReturn()
    {
        BGCenter.Exit();
        if (Mod_SE_Return != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Return);
        }
    }

    public void OnChallenge()
    {
        if (Mod_SE_Click != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Click);
        }

        // Cost stays 0 if the label is missing. Otherwise the label must hold a plain integer, as
        // OnEnable writes it, or int.Parse throws.
        int Cost = 0;
        if (TxChallengeCost != null)
        {
            Cost = int.Parse(TxChallengeCost.text);
        }

        // The item check comes before the daily-limit check. The count is raised and the items are
        // spent only when both checks pass.
        if (BBase.MY.MyBag.IsEnough(102, Cost))
        {
            if (BBase.MY.CheckTowerFightCanbeUsed())
            {
                BBase.MY.AddTowerFightCount();
                BBase.MY.MyBag.UseItem(102, Cost);
                // Unlike OnRestartChallenge, this resets only the unlimited center and leaves the
                // level unchanged.
                BGCenter_Unlimited.UnlimitedCenter.GameUnlimitedReset();
            }
            else
            {
                DTRoot.ROOT.ShowMessage("今日挑战已达到上限");
            }
        }
        else
        {
            DTRoot.ROOT.ShowMessage("当前燃料不足");
        }
    }

    public void OnRestartChallenge()
    {
        if (Mod_SE_Click != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Click);
        }
       
        int Cost = 0;
        if (TxRestartChallengeCost != null)
        {
            // This cost was written by OnEnable from GetTowerFightCost(0).
            Cost = int.Parse(TxRestartChallengeCost.text);
        }

        if (BBase.MY.MyBag.IsEnough(102, Cost))
        {
            if (BBase.MY.CheckTowerFightCanbeUsed())
            {
                BBase.MY.AddTowerFightCount();
                BBase.MY.MyBag.UseItem(102, Cost);
                // After the general reset, the current level is set to BUnlimitMap's current
                // level.
                BGCenter.GameReset();
                BGLevel.NOWLEVEL = BUnlimitMap.Instance.CurrentLeve;
            }
            else
            {
                DTRoot.ROOT.ShowMessage("今日挑战已达到上限");
            }
        }
        else
        {
            DTRoot.ROOT.ShowMessage("当前燃料不足");
        }
    }

    /// <summary>
    /// Uses the same result handling as SellBack_SI, but for a callback that also carries payment
    /// data. _Data and _Msg are not read.
    /// </summary>
    private void SellBack(PayData _Data, bool _IsSellOK, string _Msg)
    {
        if (_IsSellOK)
        {
            BuyResultType tmpBuyResultType = BBase.MY.UpgradeCenter.UltraEnhanceFighter(BBase.MY.NowMyRole.NowFighter.PlaneID);
            switch (tmpBuyResultType)
            {
                case BuyResultType.brtDataError:
                    Debug.LogWarning("DataError");
                    break;
                case BuyResultType.brtNoEnoughDiam:
                    DTRoot.ROOT.ShowMessage("钻石不足");
                    break;
                case BuyResultType.brtSuccess:
                    DTRoot.ROOT.ShowMessage("强化成功");
                    break;
            }
        }
        else
        {
        }
    }
}
