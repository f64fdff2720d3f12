/*
 * One achievement row in the UI, filled from a hashtable of optional "image", "persent", "name"
 * and "desc" entries; the image prefab is cloned under a dock child found in Awake.
 */
using UnityEngine;
using System.Collections;

public class BSUI_AchieveItem : MonoBehaviour {

	#region Public Property
	public string ID;
	#endregion
	#region Private Property
	private GameObject Dock_Image;
	private GameObject UI_Image;
	private float Persent;
	#endregion
	// Use this for initialization
	void Awake () 
	{
		// Falls back to this object as the dock when no "Dock_Image" child exists, so SetImage has
		// a parent after Awake.
		Transform t = transform.FindChild("Dock_Image");
		if(t != null)
		{

			Dock_Image = t.gameObject;
		}
		else
		{

			Dock_Image = gameObject;
		}
	}
	
	#region Set Attr
	
	public void SetAchieve(Hashtable Param)
	{
		// Each entry applies only when present and of exactly the expected type; a boxed double
		// under "persent" would be ignored.
		if(Param.Contains("image") &&Param["image"]!=null && Param["image"].GetType()==typeof(GameObject))
		{
			this.SetImage(Param["image"] as GameObject);
		}
		
		if(Param.Contains("persent") &&Param["persent"]!=null && Param["persent"].GetType()==typeof(float))
		{
			this.SetPersent((float)Param["persent"]);
		}
		
		if(Param.Contains("name") &&Param["name"]!=null && Param["name"].GetType()==typeof(string))
		{
			this.SetName((string)Param["name"]);
		}

		if(Param.Contains("desc") &&Param["desc"]!=null && Param["desc"].GetType()==typeof(string))
		{
			this.SetDesc((string)Param["desc"]);
		}
	}
	
	private void SetImage(GameObject OBJ)
	{
		if(OBJ==null)
		{
			return;	
		}
		// Each call clones a new image, and an earlier clone stays under the dock.
		UI_Image = Instantiate(OBJ) as GameObject;
		UI_Image.transform.parent = Dock_Image.transform;
		UI_Image.transform.localPosition = Vector3.zero;
	}

	private void SetPersent(float persent)
	{
		Persent = persent;
	}
	
	
	private void SetName(string v)
	{
	}

	private void SetDesc(string v)
	{
	}
	#endregion
}
