/*
 * Builds the achievement list on Start by turning each BSAchieve node into a hashtable and
 * creating one BSUI_AchieveItem from the Mod_Item template per node, keeping the items so they can
 * be found later by achievement ID.
 */
using UnityEngine;
using System.Collections;

public class BSUI_AchieveList : MonoBehaviour {
	
	#region Mod
	public BSUI_AchieveItem Mod_Item ; 
	#endregion
	#region Private Property
	private ArrayList Items = new ArrayList();
	#endregion
	
	#region Common Funcitons
	void Start () 
	{
		Component c =gameObject.GetComponent("UIScrollList");
		LoadList();
	}
	#endregion
	
	#region Public Functions
	/// <summary>
	/// Does nothing without a template or with an empty ID; the clone gets no parent here.
	/// </summary>
	public void AddChieveListItem(string ID ,Hashtable Param)
	{
		if(Mod_Item ==null)
		{	
			return ;
		}
		
		if(ID ==string.Empty)
		{
			return;	
		}
		BSUI_AchieveItem Item =Instantiate( Mod_Item ) as BSUI_AchieveItem ;
		
		Item.SetAchieve(Param);
		
		Items.Add(Item);
		
		// ID is assigned after SetAchieve, so it is still unset while the item applies its
		// parameters.
		Item.ID = ID;
	}
	
	/// <summary>
	/// Linear search where the first match wins, null when absent.
	/// </summary>
	public BSUI_AchieveItem GetItemByAchieveID(string ID)
	{
		BSUI_AchieveItem item = null;
		for(int i = 0; i < Items.Count; i++)
		{
			item = Items[i] as BSUI_AchieveItem;
			if(item == null)
			{
				continue;
			}
			if(item.ID == ID)
			{
				return item;
			}
		}
		return null;
	}
	
	#endregion
	
	#region Private Functions
	/// <summary>
	/// Needs a BSAchieve in the scene; items follow AchieveList order and null slots are skipped.
	/// </summary>
	public void LoadList()
	{
		if(BSAchieve.Instance==null)
		{
			return ;
		}
		BSAchieveNode node = null;
		for(int i=0; i<BSAchieve.Instance.AchieveList.Length; i++)
		{
			node = BSAchieve.Instance.AchieveList[i];
			if(node == null)
			{
				continue;
			}
			Hashtable ht = new Hashtable();
			ht.Add("name",node.name);
			ht.Add("desc",node.desc);
			
			// Percent is boxed as float, matching the exact type test in
			// BSUI_AchieveItem.SetAchieve.
			ht.Add("persent",node.Percent);
			
			if(node != null)
			{
				AddChieveListItem(node.id,ht);
			}
		}
	}
	#endregion
}
