using UnityEngine;
using System.Collections.Generic;

public class BUIComBtCoolDownGroup : MonoBehaviour
{
	private List<BUIComBtCoolDown> group;

	// Use this for initialization
	void OnEnable()
	{
		if (group == null)
		{
			group = new List<BUIComBtCoolDown>();
		}
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void Init(BUIComBtCoolDown _bt)
	{
		if (_bt == null)
		{
			return;
		}
		// The list is created in OnEnable; Init called before this group is enabled would hit a
		// null list.
		group.Add(_bt);
	}

	public void CoolDownMember()
	{
		foreach (var bt in group)
		{
			// Members already cooling keep their remaining time instead of restarting.
			if (!bt.IsCooling())
			{
				bt.CoolDown();
			}
		}
	}
}
