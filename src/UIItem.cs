/*
 * Fills an item slot that has an icon, a text and a mark, either directly or from a resource id.
 */
using UnityEngine;
using UnityEngine.UI;

//window上用于显示物品的格子
public class UIItem : MonoBehaviour {
	public Image image;
	public Text text;
	public Image mark;

	private uint itemId;
	
	//设置文本
	public void SetText(string _text)
	{
		text.text = _text;
	}
	
	//设置图片
	public void SetImage(Sprite _sprite)
	{
		if(_sprite != null)
		{
			image.enabled = true;
			image.sprite = _sprite;
		}
		else
		{
			image.enabled = false;
		}
	}
	//设置图片和文字
	public void SetInfo(int _resId, int _count)
	{
		// Ids below 200 clear the slot. Other ids index spriteList at id minus 200 and show the
		// count as text, so id 205 uses entry 5.
		if(_resId < 200)
		{
			SetImage(null);
			SetText(string.Empty);
			return;
		}
		SetImage(ResourceManager.Instance.spriteList[_resId - 200]);
		SetText(_count.ToString());
	}
	
	//设置信息
	public void SetInfo(Sprite _sprite, string _text){
		SetText(_text);
		SetImage(_sprite);
	}
	
	//设置标志
	public void SetMark(bool _mark)
	{
		mark.gameObject.SetActive(_mark);
	}
}
