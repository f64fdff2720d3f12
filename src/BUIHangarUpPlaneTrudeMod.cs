/*
 * Runs the hangar panel that shows a fighter's CRT enhancement values and gem costs, and passes
 * its button presses up to the parent window. The parent drives it through CallUIModuleDo: an
 * hmtUpPlaneShow code in _HParam makes UpPlaneShowMsg redraw from _Data, and every message then
 * goes on to the base class. The redraw has two branches. When an owned BMyFighter is supplied, it
 * uses that fighter's CRT level, cost groups and max level. Otherwise it previews levels 1 and 2
 * from the hangar tables and hides the enhance controls. Component events go up to the parent
 * through OnComponentCall, and the Enhance click sends hmtEnhanceTrude.
 */
using UnityEngine;
using UnityEngine.UI;
using NL.U3D.UI;
using UnityEngine.Events;

public class BUIHangarUpPlaneTrudeMod : BUIHangarBaseUPMod {

	public Button CloseBtn;

	public Text LowGemInfoTex;
	public Button LowGemPlusBtn;
	public Text IntermediateGemInfoTex;
	public Button IntermediateGemPlusBtn;
	public Text SeniorGemInfoTex;
	public Button SeniorGemPlusBtn;
	public Text CurAdditionTex;
	public Text NexAdditionTex;
	public Button EnhanceBtn;
	public Text EnhanceCostTex;

	public Button EnhanceMostBtn;
	public Text EnhanceMostCostTex;

	/// <summary>
	/// Each gem row's text takes LackClr when the bag holds fewer than the cost needs, and
	/// EnoughClr when counts are equal or higher.
	/// </summary>
	public Color LackClr;
	public Color EnoughClr;
	public ICSoundEFF Mod_SE_NormalBt;
	public ICSoundEFF Mod_SE_ReturnBt;

	protected override void Awake(){
		base.Awake();
	}

	/// <summary>
	/// After base handling, every component message goes up to the parent window unchanged; with no
	/// parent window the message stops here.
	/// </summary>
	public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data){
		base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
		if(m_ParentWindow != null){
			m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
		}
	}

	public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, object[] _Data){
		// _HParam carries the hangar message code. Only hmtUpPlaneShow is acted on here, and the
		// base class still receives every code, including that one.
		UIHangarData.HangarMsgType tmpCOD = (UIHangarData.HangarMsgType)_HParam;
		switch(tmpCOD){
		case UIHangarData.HangarMsgType.hmtUpPlaneShow:
			UpPlaneShowMsg(_Data);
			break;
		}
		base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
	}

	public void OnClickClose(){
		if(Mod_SE_ReturnBt != null){
			ICSoundPlayer.Instance.PlaySound(Mod_SE_ReturnBt);
		}
		if(m_ParentWindow != null){
			// Requires the parent to be a BUIHangarWindow, since its OnPlaneTrudgeModClose is
			// handed to CloseMod as the close callback.
			CloseMod((m_ParentWindow as BUIHangarWindow).OnPlaneTrudgeModClose);
		}
	}

	public void OnClickLowGemPlus(){
		if(Mod_SE_NormalBt != null){
			ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
		}
	}

	public void OnClickIntermediateGemPlus(){
		if(Mod_SE_NormalBt != null){
			ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
		}
	}

	public void OnClickSeniorGemPlus(){
		if(Mod_SE_NormalBt != null){
			ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
		}
	}


	public void OnClickEnhance(){
		if(Mod_SE_NormalBt != null){
			ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
		}
		if(m_ParentWindow != null){
			// No fighter, count or data goes with the request: LParam is 0 and data is null, so
			// the parent must know which plane to enhance.
			m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)UIHangarData.HangarMsgType.hmtEnhanceTrude, 0, null);
		}
	}

	public void OnClickEnhanceMost(){
		if(Mod_SE_NormalBt != null){
			ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
		}
	}

	/// <summary>
	/// Expects _Data to hold at least four entries, with a BHFighter at index 2 and an optional
	/// BMyFighter at index 3. A shorter array throws IndexOutOfRangeException.
	/// </summary>
	private void UpPlaneShowMsg(object[] _Data){
		if(_Data != null){
			BHFighter tmpPlane = _Data[2] as BHFighter;
			BMyFighter tmpMyPlane = _Data[3] as BMyFighter;
			// Nothing updates unless index 2 is a BHFighter; whether index 3 is a BMyFighter then
			// picks the branch.
			if(tmpPlane != null){
				if(tmpMyPlane != null){
					if(CurAdditionTex != null){
						// The point is shown with two decimals, e.g. 1.5 becomes "1.50".
						CurAdditionTex.text = string.Format("暴走值 ： {0}", tmpMyPlane.CRTInfo.point.ToString("f2"));
					}
					// The next-level value is looked up at LV_CRT + 1. When no row exists,
					// NexAdditionTex keeps whatever text it had before.
					BHFighterEnhance tmpEnhance = BBase.HANGAR.GetPlaneCRTEnhance(tmpMyPlane.PlaneID, tmpMyPlane.LV_CRT + 1);
					if(tmpEnhance != null){
						if(NexAdditionTex != null){
							NexAdditionTex.text = string.Format("下一级 ： {0}", tmpEnhance.point.ToString("f2"));
						}
					}
					// Enhance buttons and their costs show only while LV_CRT differs from
					// CRTInfo.max; at max the buttons are hidden and the cost texts cleared.
					if (tmpMyPlane.LV_CRT != tmpMyPlane.CRTInfo.max) {
						if(EnhanceBtn != null){
							EnhanceBtn.gameObject.SetActive(true);
						}
						if(EnhanceCostTex != null){
							// The displayed cost is the count of item id 100 in the single-step
							// cost group; the "most" text reads the same id from its own group.
							EnhanceCostTex.text = string.Format("{0}", tmpMyPlane.CRTEnhanceCost.GetItemCount(100));
						}
						if(EnhanceMostBtn != null){
							EnhanceMostBtn.gameObject.SetActive(true);
						}
						if(EnhanceMostCostTex != null){
							EnhanceMostCostTex.text = string.Format("{0}", tmpMyPlane.CRTEnhanceMostCost.GetItemCount(100));
						}
					}
					else {
						if(EnhanceBtn != null){
							EnhanceBtn.gameObject.SetActive(false);
						}
						if(EnhanceCostTex != null){
							EnhanceCostTex.text = string.Format("", new object[]{ });
						}
						if(EnhanceMostBtn != null){
							EnhanceMostBtn.gameObject.SetActive(false);
						}
						if(EnhanceMostCostTex != null){
							EnhanceMostCostTex.text = string.Format("", new object[]{ });
						}
					}
					if(LowGemInfoTex != null){
						// Each gem row compares bag count with required count for the same item
						// id. For example, bag 3 against cost 5 gives LackClr and "3 / 5", while 5
						// against 5 gives EnoughClr.
						if(BBase.MY.MyBag.GetItemCount(103) < tmpMyPlane.CRTEnhanceCost.GetItemCount(103)){
							LowGemInfoTex.color = LackClr;
						}
						else{
							LowGemInfoTex.color = EnoughClr;
						}
						LowGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount(103), tmpMyPlane.CRTEnhanceCost.GetItemCount(103));
					}
					if(IntermediateGemInfoTex != null){
						if(BBase.MY.MyBag.GetItemCount(104) < tmpMyPlane.CRTEnhanceCost.GetItemCount(104)){
							IntermediateGemInfoTex.color = LackClr;
						}
						else{
							IntermediateGemInfoTex.color = EnoughClr;
						}
						IntermediateGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount(104), tmpMyPlane.CRTEnhanceCost.GetItemCount(104));
					}
					if(SeniorGemInfoTex != null){
						if(BBase.MY.MyBag.GetItemCount(105) < tmpMyPlane.CRTEnhanceCost.GetItemCount(105)){
							SeniorGemInfoTex.color = LackClr;
						}
						else{
							SeniorGemInfoTex.color = EnoughClr;
						}
						SeniorGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount(105), tmpMyPlane.CRTEnhanceCost.GetItemCount(105));
					}
				}
				else{
					// When no owned fighter is supplied, costs come from the HP enhance table at
					// level 1, parsing its spend string with ';' as separator. tmpPlane.id must
					// parse as an int or int.Parse throws.
					BHFighterEnhance tmpEnhance = BBase.HANGAR.GetPlaneHPEnhance(int.Parse(tmpPlane.id), 1);
					BDItemGroup tmpCost = null;
					if(tmpEnhance != null){
						tmpCost = BDItemGroup.CreateFromStr(tmpEnhance.spend, ';');
					}
					else{
						tmpCost = BDItemGroup.CreateFromStr("", ';');
					}
					if(LowGemInfoTex != null){
						if(BBase.MY.MyBag.GetItemCount(103) < tmpCost.GetItemCount(103)){
							LowGemInfoTex.color = LackClr;
						}
						else{
							LowGemInfoTex.color = EnoughClr;
						}
						LowGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount(103), tmpCost.GetItemCount(103));
					}
					if(IntermediateGemInfoTex != null){
						if(BBase.MY.MyBag.GetItemCount(104) < tmpCost.GetItemCount(104)){
							IntermediateGemInfoTex.color = LackClr;
						}
						else{
							IntermediateGemInfoTex.color = EnoughClr;
						}
						IntermediateGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount(104), tmpCost.GetItemCount(104));
					}
					if(SeniorGemInfoTex != null){
						if(BBase.MY.MyBag.GetItemCount(105) < tmpCost.GetItemCount(105)){
							SeniorGemInfoTex.color = LackClr;
						}
						else{
							SeniorGemInfoTex.color = EnoughClr;
						}
						SeniorGemInfoTex.text = string.Format("{0} / {1}", BBase.MY.MyBag.GetItemCount(105), tmpCost.GetItemCount(105));
					}
					{
						// The preview shows CRT levels 1 and 2 as current and next; a missing row
						// leaves that text unchanged.
						BHFighterEnhance tmpCRTEnhance = BBase.HANGAR.GetPlaneCRTEnhance(int.Parse(tmpPlane.id), 1);
						if(tmpCRTEnhance != null){
							if(CurAdditionTex != null){
								CurAdditionTex.text = string.Format("暴走值 ： {0}", tmpCRTEnhance.point.ToString("f2"));
							}
						}
						BHFighterEnhance tmpNestCRTEnhance = BBase.HANGAR.GetPlaneCRTEnhance(int.Parse(tmpPlane.id), 2);
						if(tmpNestCRTEnhance != null){
							if(NexAdditionTex != null){
								NexAdditionTex.text = string.Format("下一级 ： {0}", tmpNestCRTEnhance.point.ToString("f2"));
							}
						}
					}
					// When no owned fighter is supplied, the enhance and enhance-most controls are
					// always hidden.
					if(EnhanceBtn != null){
						EnhanceBtn.gameObject.SetActive(false);
					}
					if(EnhanceCostTex != null){
						EnhanceCostTex.text = string.Format("", new object[]{ });
					}
					if(EnhanceMostBtn != null){
						EnhanceMostBtn.gameObject.SetActive(false);
					}
					if(EnhanceMostCostTex != null){
						EnhanceMostCostTex.text = string.Format("", new object[]{ });
					}
				}
			}
		}
	}
}
