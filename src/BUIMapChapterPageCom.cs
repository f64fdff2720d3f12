/*
 * Chapter page that shows or hides itself and moves a given map transform to preset heights based
 * on the player's highest level. UIMapMoveY animates to a height only at certain level numbers,
 * while LoadUIMapPos places the map for any level at load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using NL.U3D.UI.WindowFram;
using UnityEngine;
using UnityEngine.UI;

public class BUIMapChapterPageCom : BUIBaseComponent
{
    public Int32 ChapterId;
    public Dictionary<int, BUIMapBaseLevelBtn> MapLevelBtnDic;   // 地图关卡按钮列表

    
    public float PosOne = -1800;
    public float PosTwo = -3000;
    public float PosThree = -4100;
    public float PosFour = -4500;

    public override void OnInit(BUIBaseModule _ParentModule, object _Data)
    {
        base.OnInit(_ParentModule, _Data);
    }

    public override void CallComponentDo( string _Msg ,  int _HParam ,  int _LParam ,  object[] _Data )
    {
        base.CallComponentDo(_Msg , _HParam , _LParam , _Data) ;
    }

    public void SelectChapterPage()
    {
        if (gameObject != null)
            gameObject.SetActive(true);
    }

    public void DeselectChapterPage()
    {
        if (gameObject != null)
            gameObject.SetActive(false);
    }

    //关卡地图滑动
    IEnumerator MapMove(int _hestLevel, Transform _UIMap)
    { yield return new WaitForSeconds(0f);
        _UIMap.DOKill();
        switch (_hestLevel)
        {
            case 6:
                _UIMap.DOLocalMoveY(PosOne, 2);
                break;
            case 13:
                _UIMap.DOLocalMoveY(PosTwo, 2);
                break;
            case 18:
                _UIMap.DOLocalMoveY(PosThree, 2);
                break;
            case 24:
                _UIMap.DOLocalMoveY(PosFour, 2);
                break;
        }
    }
    

    public void UIMapMoveY(int _hestLevel, Transform _UIMap)
    {
        StartCoroutine(MapMove(_hestLevel, _UIMap));
    }

    /// <summary>
    /// Picks a height by level range with zero duration. For example, level 15 falls in 13 to 17
    /// and places the map at PosTwo, which is -3000 by default.
    /// </summary>
    public void LoadUIMapPos(int _hestLevel, Transform _UIMap)
    {
        if (_hestLevel < 6)
        {
            _UIMap.DOLocalMoveY(6, 0);
        }
        if (_hestLevel >= 6 && _hestLevel < 13)
        {
            _UIMap.DOLocalMoveY(PosOne, 0);
        }
        if (_hestLevel >= 13 && _hestLevel < 18)
        {
            _UIMap.DOLocalMoveY(PosTwo, 0);
        }
        if (_hestLevel >= 18 && _hestLevel < 23)
        {
            _UIMap.DOLocalMoveY(PosThree, 0);
        }
        if (_hestLevel >= 23)
        {
            _UIMap.DOLocalMoveY(PosFour, 2);
        }
    }
}
