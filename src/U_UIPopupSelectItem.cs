/*
 * One row of an open popup list. Selecting it reports its text and index to the owning list.
 * Hovering over it moves the shared highlight bar onto it and marks the list as focused, so
 * deselection won't close the list.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class U_UIPopupSelectItem : Selectable
{
    public U_UIPopupList m_PopupList;
    public RectTransform HeightLightPos;
    public int CurrentItemIndex;
    public Text CurrenUseText;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

    public override void OnSelect(BaseEventData eventData)
    {
        base.OnSelect(eventData);
        m_PopupList.OnValueChanged(CurrenUseText.text,CurrentItemIndex);
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
        if (HeightLightPos != null) { HeightLightPos.position = transform.position; }
        m_PopupList.DownListIsFouces = true;
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        m_PopupList.DownListIsFouces = false;
    }
}
