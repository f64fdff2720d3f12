/*
 * Window whose OK handler closes it; it also holds a hit-collider object reference.
 */
using UnityEngine;


[AddComponentMenu("NFrame/NI/Window/MessageBox")]
public class NIMessageBox : NIWindow 
{
	public GameObject HitCollider;
	protected void OnButton_OKClick(NIButton _Sender)
	{
		Close();
	}

	void OnUpdate()
	{
		Debug.Log("ASDAD");
	}
}
