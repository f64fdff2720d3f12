/*
 * Fills a store shelf with one BUIStoreGoodComponent per shop item when CallModuleDo receives
 * _HParam 100 with a Dictionary<int, IShopItemData>. It also relays send requests from those goods
 * up to the parent window. Built goods live in the base class's m_UIComponentList, and each refill
 * destroys and clears them before building anew. Each good is initialised with this module as its
 * owner.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NL.U3D.UI.FSM;
using NL.U3D.UI.WindowFram;
/// <summary>
/// 商店商品组模块
/// </summary>
public class BUIStoreGoodsShelfModule : BUIBaseModule
{
    public BUIStoreGoodComponent StoreGoodPrefab;

    public RectTransform ShelfContentTrans;

    public Dictionary<string, Sprite> StoreSpriteDic;

    public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);
    }


    protected override void Awake()
    {
        base.Awake();
        // The dictionary is created only if none was assigned, so an existing one is kept.
        if (StoreSpriteDic == null)
        {
            StoreSpriteDic = new Dictionary<string, Sprite>();
        }
    }
    public override void CallModuleDo(string _Msg, int _HParam, int _LParam, object _Data)
    {
        base.CallModuleDo(_Msg, _HParam, _LParam, _Data);
        switch (_HParam)
        {
            // Only _HParam 100 does anything here; other values just run the base handling.
            case 100:
                {
                    // The goods of the previous fill are destroyed with the list, so a refill
                    // replaces them.
                    if(m_UIComponentList == null)
                       m_UIComponentList = new List<BUIBaseComponent>();
                    else if (m_UIComponentList.Count > 0)
                    {
                        foreach (BUIBaseComponent OldGood in m_UIComponentList)
                            Destroy(OldGood.gameObject);
                        m_UIComponentList.Clear();
                    }

                    // The type test also rejects null. Data of any other type leaves the shelf
                    // empty, since the old goods were already removed.
                    if (_Data is Dictionary<int, IShopItemData>)
                    {
                        Dictionary<int, IShopItemData> AllShopItemDic = (Dictionary<int, IShopItemData>)_Data;
                        if (AllShopItemDic != null)
                        {
                            if (AllShopItemDic.Count > 0)
                            {
                                // Dictionary enumeration order is unspecified, so the shelf order
                                // is not tied to the keys.
                                foreach (IShopItemData TmpItemData in AllShopItemDic.Values)
                                {

                                    if (StoreGoodPrefab != null)
                                    {

                                        BUIStoreGoodComponent TmpNGC = Instantiate<BUIStoreGoodComponent>(StoreGoodPrefab);
                        if (ShelfContentTrans != null)
                            TmpNGC.transform.SetParent(ShelfContentTrans);
                        // Activating the clone and resetting its local transform after SetParent
                        // places each good at the shelf origin with unit scale.
                        if (!TmpNGC.gameObject.activeInHierarchy)
                            TmpNGC.gameObject.SetActive(true);
                        TmpNGC.transform.localPosition = Vector3.zero;
                        TmpNGC.transform.localRotation = Quaternion.identity;
                        TmpNGC.transform.localScale = Vector3.one;
                        // The good is added to the list before OnInit, so it is already tracked
                        // for the next refill.
                        m_UIComponentList.Add(TmpNGC);
                        TmpNGC.OnInit(this, TmpItemData);

                                    }
                        else
                        {
                                    // Logged once per item when the prefab is missing.
                                    Debug.LogError(" StoreGoodPrefab == null");
                        }
                    }
               }
            }
                    }

                    break;


                }
        }
    }


    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);

        // Only SMCBT_Send from a good is forwarded; other calls stop at the base handler.
        if (_Who is BUIStoreGoodComponent && _HParam == (int)EStoreModuleCallBackType.SMCBT_Send)
        {
            if (m_ParentWindow == null)
                m_ParentWindow = GetComponentInParent<DTStore>();

            m_ParentWindow.OnModuleCall(this, _Msg, _HParam, _LParam, _Data);
        }

    }

}
