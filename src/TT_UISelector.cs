/*
 * Selectable that runs the base handling for each pointer, move and select event and then logs
 * that event's name, to show which UI events reach it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TT_UISelector : Selectable
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public override void OnMove(AxisEventData eventData)
	{
		base.OnMove(eventData);
		Debug.Log("OnMove");
	}
	/// <summary>
	/// The base call comes first, so the selection state has already changed when the line is
	/// logged.
	/// </summary>
	public override void OnPointerDown(PointerEventData eventData)
	{
		base.OnPointerDown(eventData);
		Debug.Log("OnPointerDown");
	}
	public override void OnPointerUp(PointerEventData eventData)
	{
		base.OnPointerUp(eventData);
		Debug.Log("OnPointerUp");
	}
	public override void OnPointerEnter(PointerEventData eventData)
	{
		base.OnPointerEnter(eventData);
		Debug.Log("OnPointerEnter");
	}
	public override void OnPointerExit(PointerEventData eventData)
	{
		base.OnPointerExit(eventData);
		Debug.Log("OnPointerExit");
	}
	public override void OnSelect(BaseEventData eventData)
	{
		base.OnSelect(eventData);
		Debug.Log("OnSelect");
	}
}
