/*
 * Downloads shop items from the web and groups them into shops by type. Start sends a request with
 * the player's highest level and loads per-item purchase counts from PlayerPrefs "SHOPSAVING". A
 * response is stored, then ShopFormat clears the existing shops, refills them through OnReadRow,
 * and calls CallbackResponse. SHOP points at the last instance to run Awake.
 */
using NL;
using NL.Message;
using NL.Web;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;

public class ICShopItemInfo : ICWebFormatInfo
{
    public string id;
    public string name;
    public string caption;
    public string desc;
    public string item;
    public string icon;
    public string res1;
    public string res2;

    public int type;
    public int rank;
    public int max;
    public int remain;
    public int state;
    public int levelmin;
    public int levelmax;
    public int next;

    public float price;
}

public class ICShopInfo
{
    public int Type;
    public List<ICShopItemInfo> Items = new List<ICShopItemInfo>();

    public ICShopInfo(int _type)
    {
        Type = _type;
    }

    public int Count { get { return Items.Count; } }

    public void Clear() { Items.Clear(); }
    
    public void AddItem(ICShopItemInfo _item)
    {
        Items.Add(_item);
    }
}

public class ICWebShop : ICWebFormater<ICShopItemInfo>
{
    protected Dictionary<int, ICShopInfo> mShops = new Dictionary<int, ICShopInfo>();
    
    public int EROR = 0;
    public string Result;
    public string Text;

    public static ICWebShop SHOP;

    public NLIni Saving;

    /// <summary>
    /// Reading an unknown type creates and keeps an empty shop, so a plain lookup adds a key. A
    /// type missing from a later response stays as an empty shop.
    /// </summary>
    public ICShopInfo this[int _type]
    {
        get
        {
            if (mShops.ContainsKey(_type))
                return mShops[_type];

            ICShopInfo shop = new ICShopInfo(_type);
            mShops.Add(_type, shop);
            return shop;
        }
    }

    /// <summary>
    /// Linear search over every shop. An id string that fails to parse counts as 0, so _ID 0
    /// matches such rows; the first match in dictionary order wins.
    /// </summary>
    public ICShopItemInfo GetInfoByID(int _ID)
    {
        foreach (var shopkv in mShops)
        {
            for (int i = 0; i < shopkv.Value.Items.Count; i++)
            {
                int id = 0;
                int.TryParse(shopkv.Value.Items[i].id, out id);
                if (_ID == id)
                {
                    return shopkv.Value.Items[i];
                }
            }
        }
        return null;
    }

    public UnityAction CallbackResponse;


    void Awake()
    {
        SHOP = this;
    }

    void Start()
    {
        TryConnectWeb();
        string save = PlayerPrefs.GetString(@"SHOPSAVING");
        Saving = new NLIni(save, ';');
    }

    void OnShopResponse(string url, NWResult result)
    {
        EROR = result.Error;
        Result = result.Result;
        Text = result.ResultText;
        Invoke(@"ShopFormat", 0);
    }

    public int GetItemBuyCount(int _ID)
    {
        // A negative stored count is read as 0.
        int count = Saving[_ID.ToString()].AsInt;
        if (count < 0) count = 0;
        return count;
    }

    /// <summary>
    /// For example, ID 5 stored at 2 becomes 3. The whole ini string is written back to PlayerPrefs
    /// on every call.
    /// </summary>
    public void AddItemBuyCount(int _ID)
    {
        int count = Saving[_ID.ToString()].AsInt;
        if (count < 0) count = 0;
        count++;
        Saving[_ID.ToString()] = count;
        PlayerPrefs.SetString(@"SHOPSAVING", Saving.ToString(';'));
    }

    void ShopFormat()
    {
        // An error response leaves the previous items in place and skips the callback.
        if (EROR != 0)
            return;


        // Existing shops are cleared before rows are added, so a repeated response
        // replaces their items.
        foreach (var shopkv in mShops)
            shopkv.Value.Clear();
        Init(Text);

        if (!object.ReferenceEquals(CallbackResponse, null))
            CallbackResponse();
    }

    protected override void OnReadRow(string _key, ICShopItemInfo _info)
    {
        // Rows with a negative type are dropped.
        if (_info == null || _info.type < 0)
            return;

        ICShopInfo shop = this[_info.type];
        shop.AddItem(_info);
    }

    public void TryConnectWeb(UnityAction _CallbackResponse = null)
    {
        // Each call replaces the stored callback, so with overlapping requests the latest callback
        // runs for every response. Start passes none.
        CallbackResponse = _CallbackResponse;
        int level = BBase.MY.MyMap.HighestLevel;
        ICWebCenter.Request(new ICWebRequester(@"Shop", new ICWebCallBack(OnShopResponse), new string[] { "_level", level.ToString() }));
    }
}
