/*
 * A reward item that hides its highlight after the base initialisation, so it starts
 * unhighlighted.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIComRewardItem : BUIComBaseRewardItem
{
	public GameObject HighLightGo;

	public override void InitItem(Transform _Parent, int _Id, int _Count)
	{
		base.InitItem(_Parent, _Id, _Count);

		if(HighLightGo != null && HighLightGo.activeInHierarchy)
		{
			HighLightGo.SetActive(false);
		}
	}
}
