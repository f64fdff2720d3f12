/*
 * Window whose OK and Cancel handlers both close it; subclasses can override either.
 */
using UnityEngine;


[AddComponentMenu("NFrame/NI/Window/Dialog")]
public class NIDialog : NIWindow 
{
	
	
	protected virtual void OnButton_OKClick(NIButton _Sender)
	{
		Close();
	}
	
	protected virtual void OnButton_CancelClick(NIButton _Sender)
	{
		Close();
	}
}
