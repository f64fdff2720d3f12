/*
 * Horizontal card scroller that slides View to bring the selected card into place and notifies its
 * window when the slide ends.
 */
using System ;
using NL.U3D.UI.WindowFram;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening ;


// 滚动列表
public class BUIScroll : NIControl
{
	public Transform View ;
	public BUIScrollCard Mod_Card ;

	protected BUIScrollCard[] mCards ;
	protected Int32 mCurrent ;


	public Int32 CardWidth = 650;
	public Int32 CardCount = 3 ;
	
	
	// 当前选项
	public BUIScrollCard CurrentCard
	{
		get
		{
			if(mCurrent >= 0 && mCurrent < mCards.Length)
				return mCards[mCurrent] ;
			return null ;	
		}
	}
	
	// 当前项目位置
	public Int32 Current
	{
		set{SetCurrent(value) ;}
		get{return mCurrent ;}
	}
	
	// 设置当前
	protected void SetCurrent(Int32 _v)
	{
		// Setting the current index again, or one outside 0 to CardCount - 1, does nothing.
		// Otherwise View slides to x = -CardWidth * index over 0.2 s (index 2 gives -1300 with the
		// defaults), and Callback then sends the selected message to Window.
		if(mCurrent == _v)
			return ;
			
		if(_v < 0 || _v >= CardCount)
			return ;
		
		mCurrent = _v ;
		
		View.DOLocalMoveX(-1 * CardWidth * mCurrent, 0.2f).SetEase(Ease.Linear).OnComplete(Callback);
	}
	
	protected void Callback(){
		Window.SendMessage("On"+Namle + "Selected" , this) ;
	}
	// 初始化
	protected override void Awake ()
	{
		base.Awake();
		
		mCards = GetComponentsInChildren<BUIScrollCard>();
	} 
	
	public BUIScrollCard AddCard()
	{
		var card = Instantiate(Mod_Card, View, false) ;
		Array.Resize(ref mCards, mCards.Length + 1) ;
		mCards[mCards.Length - 1] = card ;
		return card ;
	}
}
