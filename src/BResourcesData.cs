/*
 * Wraps one loaded asset with an id and a reference count, and returns the asset cast to a
 * requested type, or null on a type mismatch. It tells BResourcesManager when it is destroyed.
 */
using UnityEngine;

public class BResourcesData : MonoBehaviour
{
	[SerializeField]Object m_Res;

	Sprite tmp;

	public T GetRes<T>() where T : Object
	{
		if (m_Res is T)
			return (T)m_Res;
		return null;
	}

	string m_ResID;
	public string ID {get{return m_ResID;} set{m_ResID = value;}}

	int m_RefCount;
	public int RefCount{get{return m_RefCount;} set{m_RefCount = value;}}

	void OnDestroy()
	{
		BResourcesManager.OnResDestory(this);
	}
}
