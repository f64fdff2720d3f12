/*
 * A selectable leaderboard tab. When checked it shows its selected-flag object, plays an optional
 * click sound and reports its LeaderBoardID to the parent module with code 101.
 * SelectLeaderBoardTge and DeselectLeaderBoardTge slide the tab between two local positions with a
 * DOTween move. The selection module calls these slide methods, so the toggle check and the slide
 * animation are driven separately.
 */
using DG.Tweening;
using UnityEngine;

public class BUIRankingLeaderBoardTge : BUIBaseToggleComponet
{
	public string LeaderBoardID;

	public GameObject SelectedFlagGo;

	public Color UnlockedClr;

	public Color LockedClr;

	public Vector3 DeselectValue;

	public Vector3 SelectValue;

	public Ease EaseType;

	public float Duration;

	public ICSoundEFF Mod_SE_Click;

	public override void OnInit(BUIBaseModule _ParentModule, object[] _Data)
	{
		base.OnInit(_ParentModule, _Data);
	}

	public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
	{
		base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
	}

	public override void ToggleCheck(bool _IsSelect)
	{
		base.ToggleCheck(_IsSelect);
		if (null != SelectedFlagGo)
		{
			SelectedFlagGo.SetActive(_IsSelect);
		}
		// Only a check reports upward; unchecking just hides the flag.
		if (_IsSelect)
		{
			if (Mod_SE_Click != null)
			{
				ICSoundPlayer.Instance.PlaySound(Mod_SE_Click);
			}
			if (null != m_ParentModule)
			{
				m_ParentModule.OnComponentCall(this, LeaderBoardID, 101, 0, null);
			}
		}
	}

	public void SelectLeaderBoardTge()
	{
		// Snapping to the start pose first makes each tween run the whole way from DeselectValue
		// to SelectValue, even if an earlier tween stopped partway.
		this.transform.localPosition = DeselectValue;
		TweenSettingsExtensions.OnComplete<Tweener>(TweenSettingsExtensions.OnStart<Tweener>(TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalMove(this.transform, SelectValue, Duration, false), EaseType), (TweenCallback)delegate
		{
		}), (TweenCallback)delegate
		{
		});
	}

	public void DeselectLeaderBoardTge()
	{
		this.transform.localPosition = SelectValue;
		TweenSettingsExtensions.OnComplete<Tweener>(TweenSettingsExtensions.OnStart<Tweener>(TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalMove(this.transform, DeselectValue, Duration, false), EaseType), (TweenCallback)delegate
		{
		}), (TweenCallback)delegate
		{
		});
	}
}
