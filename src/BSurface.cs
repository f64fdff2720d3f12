/*
 * Tracks whether a pointer is held on this UI surface: PointState becomes spsDown on pointer down
 * and spsNone on pointer up, through the UnityEngine.EventSystems handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BSurface : MonoBehaviour,IPointerDownHandler,IPointerUpHandler 
{
	public SurcePointState PointState;
	public enum SurcePointState
	{
		spsNone =0,
		spsDown = 11
	}
	
	void IPointerDownHandler.OnPointerDown (PointerEventData eventData)
	{
		PointState = SurcePointState.spsDown;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		PointState = SurcePointState.spsNone ;
	}
}
