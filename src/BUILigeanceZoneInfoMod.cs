/*
 * Drives the big map's zone info panel. It shows, hides and enables the hook, speed-up and
 * collection buttons according to the selected zone's state, and it fills the cost texts and the
 * reward list. The parent window sends lmtRefreshZoneInfo into CallUIModuleDo, which stores the
 * zone, redraws the buttons and forwards the same message to the reward component on this object.
 * Most clicks only send a prompt string and a modal box type up through the parent window's
 * OnUIModuleCall; collecting calls Collection directly before asking for a map refresh.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using NL.U3D.UI.WindowFram;
using DG.Tweening;

//大地图地块信息模块
public class BUILigeanceZoneInfoMod : BUIBaseModule
{
	public Button ReturnBtn;
	public Button OnhookBtn;
	public Button SpeedupBtn;
	public Button CollectionBtn;

	public Text OnhookCostTx;
	public Text SpeedUpCostTx;

	/// <summary>
	/// Holds the rewards for the zone's current map, refilled by RefreshZoneInfoModule and handed
	/// to Collection on collect. It is separate from the reward component's own list.
	/// </summary>
	List<BGiftData.ItemData> mRewardList = new List<BGiftData.ItemData>();
					
	public ICSoundEFF Mod_SE_NormalBtn;
	public ICSoundEFF Mod_SE_ReturnBtn;

	/// <summary>
	/// Length in seconds of the pop-in tween played on whichever action button a state shows.
	/// </summary>
	public float ScaleDurationTime = 0.3f;

	/// <summary>
	/// Last zone received with lmtRefreshZoneInfo. It stays set when a later message carries no
	/// zone, so that refresh redraws the previous zone.
	/// </summary>
	UILigeanceData.ZoneInfo mZoneInfo;

	BUILigeanceZoneRewardCom mZoneRewardCom;

	protected override void Awake()
	{
		base.Awake();
	}

	public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data)
	{
		base.InitBaseMoudle(_ParentWindow, _Data);
		// Looked up once here and reused so every zone refresh can be forwarded to the reward
		// list; if the component is absent, forwarding is skipped.
		this.mZoneRewardCom = base.GetComponentWithType<BUILigeanceZoneRewardCom>();
	}

	public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, params object[] _Data)
	{
		base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
		switch ((UILigeanceData.LigeanceMsgType)_HParam)
		{
			case UILigeanceData.LigeanceMsgType.lmtRefreshZoneInfo:
				{
					UILigeanceData.ZoneInfo tmpZoneInfo = null;
					// Only a ZoneInfo in the first slot replaces the stored zone. Anything else
					// keeps the old one but still triggers the redraw below.
					if (_Data != null && _Data[0] is UILigeanceData.ZoneInfo)
					{
						tmpZoneInfo = _Data[0] as UILigeanceData.ZoneInfo;
						if (tmpZoneInfo != null)
						{
							this.mZoneInfo = tmpZoneInfo;
						}
					}

					RefreshZoneInfoModule();

					// The same message and data go to the reward component, which keeps its own
					// copy of the zone and rebuilds the reward icons.
					if (this.mZoneRewardCom != null)
					{
						this.mZoneRewardCom.CallComponentDo(_Msg, _HParam, _LParam, _Data);
					}
				}
				break;
		}
	}

	public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, params object[] _Data)
	{
		base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
		// Every component message, such as the reward component's lmtRefreshMap after collecting,
		// is passed on unchanged, so the window sees it as coming from this module.
		m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
	}

	void RefreshZoneInfoModule()
	{
		if (null != this.mZoneInfo)
		{
			// Each listed state sets the whole button layout. A state not listed here leaves the
			// buttons as the previous refresh left them.
			switch (this.mZoneInfo.ZoneState)
			{
				case UILigeanceData.EZoneState.zsLock:
					ZoneLockState();
			    	break;
				case UILigeanceData.EZoneState.zsNeedToUnlock:
					ZoneNeedToUnlockState();
					break;
				case UILigeanceData.EZoneState.zsCanLevy:
					ZoneCanLevyState();
					break;
				case UILigeanceData.EZoneState.zsCanLevyUpgrade:
					ZoneCanLevyUpgrade();
					break;
				case UILigeanceData.EZoneState.zsDoingLevy:
					ZoneDoingLevy();
					break;
				case UILigeanceData.EZoneState.zsWaitCollection:
					ZoneWaitCollection();
					break;
			}

			if (null == this.mRewardList)
			{
				this.mRewardList = new List<BGiftData.ItemData>();
			}

			// A negative MapID or MapLevel on CanBeUsedMap means there is no usable map yet, so
			// rewards come from the map waiting to be unlocked. For example, CanBeUsedMap with
			// MapID -1 and CurNeedToUnlockMap at map 3 level 1 fetches the gifts of map 3 level 1.
			if (0 > this.mZoneInfo.CanBeUsedMap.MapID 
				|| 0 > this.mZoneInfo.CanBeUsedMap.MapLevel)
			{
				BBase.MY.MyOutLineCtrl.GetGiftList(this.mZoneInfo.CurNeedToUnlockMap.MapID, this.mZoneInfo.CurNeedToUnlockMap.MapLevel, ref this.mRewardList);
			}
			else
			{
				BBase.MY.MyOutLineCtrl.GetGiftList(this.mZoneInfo.CanBeUsedMap.MapID, this.mZoneInfo.CanBeUsedMap.MapLevel, ref this.mRewardList);
			}
		}
	}

	void ZoneLockState()
	{
		// OnStart snaps the scale to zero when the tween begins, so the button grows from 0 to 1
		// over ScaleDurationTime. The other states that show a button use the same pop.
		this.OnhookBtn.transform.DOScale(1f, ScaleDurationTime).OnStart(() =>
		{
			this.OnhookBtn.transform.localScale = Vector3.zero;
		});
		this.OnhookBtn.gameObject.SetActive(true);
		// A locked zone shows the hook button greyed out and does not touch the cost text, so that
		// text keeps whatever an earlier state wrote.
		this.OnhookBtn.interactable = false;
		this.SpeedupBtn.gameObject.SetActive(false);
		this.CollectionBtn.gameObject.SetActive(false);
		this.CollectionBtn.interactable = false;
	}

	void ZoneNeedToUnlockState()
	{
		this.OnhookBtn.transform.DOScale(1f, ScaleDurationTime).OnStart(() =>
		{
			this.OnhookBtn.transform.localScale = Vector3.zero;
		});
		this.OnhookBtn.gameObject.SetActive(true);
		this.OnhookBtn.interactable = false;
		this.SpeedupBtn.gameObject.SetActive(false);
		if (null != OnhookCostTx
			&& null != this.mZoneInfo
			&& null != this.mZoneInfo.CurNeedToUnlockMap)
		{
			// The cost shown is the fighting value reported for the map waiting to be unlocked,
			// not for the usable map.
			OnhookCostTx.text = BBase.MY.MyOutLineCtrl.GetOutlineFighting(this.mZoneInfo.CurNeedToUnlockMap.MapID, this.mZoneInfo.CurNeedToUnlockMap.MapLevel).ToString();
		}
		this.CollectionBtn.gameObject.SetActive(false);
		this.CollectionBtn.interactable = false;
	}

	void ZoneCanLevyState()
	{
		this.OnhookBtn.transform.DOScale(1f, ScaleDurationTime).OnStart(() =>
		{
			this.OnhookBtn.transform.localScale = Vector3.zero;
		});
		this.OnhookBtn.gameObject.SetActive(true);
		// The hook button becomes clickable, and its cost comes from the usable map rather than
		// the one to unlock.
		this.OnhookBtn.interactable = true;
		this.SpeedupBtn.gameObject.SetActive(false);
		if (null != OnhookCostTx
			&& null != this.mZoneInfo
			&& null != this.mZoneInfo.CanBeUsedMap)
		{
			OnhookCostTx.text = BBase.MY.MyOutLineCtrl.GetOutlineFighting(this.mZoneInfo.CanBeUsedMap.MapID, this.mZoneInfo.CanBeUsedMap.MapLevel).ToString();
		}
		this.CollectionBtn.gameObject.SetActive(false);
		this.CollectionBtn.interactable = false;

	}

	/// <summary>
	/// Sets exactly the same layout and cost text as ZoneCanLevyState.
	/// </summary>
	void ZoneCanLevyUpgrade()
	{
		this.OnhookBtn.transform.DOScale(1f, ScaleDurationTime).OnStart(() =>
		{
			this.OnhookBtn.transform.localScale = Vector3.zero;
		});
		this.OnhookBtn.gameObject.SetActive(true);
		this.OnhookBtn.interactable = true;
		this.SpeedupBtn.gameObject.SetActive(false);
		if (null != OnhookCostTx
			&& null != this.mZoneInfo
			&& null != this.mZoneInfo.CanBeUsedMap)
		{
			OnhookCostTx.text = BBase.MY.MyOutLineCtrl.GetOutlineFighting(this.mZoneInfo.CanBeUsedMap.MapID, this.mZoneInfo.CanBeUsedMap.MapLevel).ToString();
		}
		this.CollectionBtn.gameObject.SetActive(false);
		this.CollectionBtn.interactable = false;
	}

	void ZoneDoingLevy()
	{
		// While a hook run is in progress, the hook button is hidden and the speed-up button takes
		// its place.
		this.OnhookBtn.gameObject.SetActive(false);
		this.SpeedupBtn.transform.DOScale(1f, ScaleDurationTime).OnStart(() =>
		{
			this.SpeedupBtn.transform.localScale = Vector3.zero;
		});
		this.SpeedupBtn.gameObject.SetActive(true);
		if (null != SpeedUpCostTx
			&& null != this.mZoneInfo
			&& null != this.mZoneInfo.FightSaveData)
		{
			// The speed-up text is the count GetFinshedFightCount returns for the zone's saved
			// fight data, which is passed by reference.
			SpeedUpCostTx.text = BBase.MY.MyOutLineCtrl.GetFinshedFightCount(ref this.mZoneInfo.FightSaveData).ToString();

		}
		this.CollectionBtn.gameObject.SetActive(false);
		this.CollectionBtn.interactable = false;
	}

	void ZoneWaitCollection()
	{
		// Collection is the only action left on screen, and it appears without the pop tween.
		this.OnhookBtn.gameObject.SetActive(false);
		this.OnhookBtn.interactable = false;
		this.SpeedupBtn.gameObject.SetActive(false);
		this.CollectionBtn.gameObject.SetActive(true);
		this.CollectionBtn.interactable = true;
		return;
	}

	public void OnClickReturnBtn()
	{
		if (this.Mod_SE_ReturnBtn != null)
		{
			ICSoundPlayer.Instance.PlaySound(this.Mod_SE_ReturnBtn);
		}
		// Leaves the map by opening the main desktop window.
		DTRoot.OPEN(EDTWindowType.EDT_MS_Main);
	}

	void OnClickUnlockBtn()
	{
		if (this.Mod_SE_NormalBtn != null)
		{
			ICSoundPlayer.Instance.PlaySound(this.Mod_SE_NormalBtn);
		}
		// Builds the challenge prompt naming the map to unlock and sends it with
		// ModalBoxType.UnLock and the zone as data; the parent window handles the confirmation.
		string msg = string.Format("要解锁地图{0} 需要先试炼挑战，是否接受挑战", this.mZoneInfo.CurNeedToUnlockMap.MapID);
		var dataArgs = new List<object>();
		dataArgs.Add(this.mZoneInfo);
		m_ParentWindow.OnUIModuleCall(this, msg, (int)UILigeanceData.ModalBoxType.UnLock, 0, dataArgs.ToArray());
		
	}

	void OnClickUpgradeBtn()
	{
		if (this.Mod_SE_NormalBtn != null)
		{
			ICSoundPlayer.Instance.PlaySound(this.Mod_SE_NormalBtn);
		}
		string msg = "要升级挂机等级需要先试炼挑战，是否接受挑战";
		var dataArgs = new List<object>();
		dataArgs.Add(this.mZoneInfo);
		// Sends the same modal type and data as the unlock click; only the prompt text differs.
		m_ParentWindow.OnUIModuleCall(this, msg, (int)UILigeanceData.ModalBoxType.UnLock, 0, dataArgs.ToArray());
	}

	public void OnClickOnhookBtn()
	{
		if (this.Mod_SE_NormalBtn != null)
		{
			ICSoundPlayer.Instance.PlaySound(this.Mod_SE_NormalBtn);
		}
		string leftTime = string.Empty;
		string msg = string.Empty;
		// Without a usable map, the prompt stays empty, but the Onhook request is still sent with
		// the zone.
		if (null != this.mZoneInfo && null != this.mZoneInfo.CanBeUsedMap)
		{
			leftTime = BBase.MY.MyOutLineCtrl.GetLeftTimeShower(this.mZoneInfo.CanBeUsedMap.MapID, this.mZoneInfo.CanBeUsedMap.MapLevel);
			// The argument order is reversed against the placeholders: {1} takes the map id and
			// {0} takes the time text from GetLeftTimeShower.
			msg = string.Format("地图 {1} 本次挂机要消耗 {0} 是否确认", leftTime, this.mZoneInfo.CanBeUsedMap.MapID);
		}
		var dataArgs = new List<object>();
		dataArgs.Add(this.mZoneInfo);
		m_ParentWindow.OnUIModuleCall(this, msg, (int)UILigeanceData.ModalBoxType.Onhook, 0, dataArgs.ToArray());
	}

	public void OnClickSpeedupBtn()
	{
		if (this.Mod_SE_NormalBtn != null)
		{
			ICSoundPlayer.Instance.PlaySound(this.Mod_SE_NormalBtn);
		}
		string msg = "确认消耗钻石来加速";
		var dataArgs = new List<object>();
		dataArgs.Add(this.mZoneInfo);
		// Asks the parent window for a FullCount confirmation box, carrying the zone as data.
		m_ParentWindow.OnUIModuleCall(this, msg, (int)UILigeanceData.ModalBoxType.FullCount, 0, dataArgs.ToArray());
	}

	public void OnClickCollectionBtn()
	{
		if (this.Mod_SE_NormalBtn != null)
		{
			ICSoundPlayer.Instance.PlaySound(this.Mod_SE_NormalBtn);
		}
		// Collection needs the saved fight data and the reward list filled by the last refresh.
		// Afterwards the window is asked to redraw the map with lmtRefreshMap and no data.
		if (null != this.mZoneInfo && null != this.mZoneInfo.FightSaveData && null != this.mRewardList)
		{
			BBase.MY.MyOutLineCtrl.Collection(ref this.mZoneInfo.FightSaveData, ref this.mRewardList);
			m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)UILigeanceData.LigeanceMsgType.lmtRefreshMap, 0, null);
		}
	}
}
