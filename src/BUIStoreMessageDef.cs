using UnityEngine;

/// <summary>
/// Message codes passed as _HParam between the store modules. Each value must be unique because the
/// handlers switch on it.
/// </summary>
public class BUIStoreMessageDef  {

    public const int BUISInitGoodsData = 100;
    /// <summary>
    /// 开启商品选购框
    /// </summary>
    public const int BUISOpenGetGoodPopup = 1001;
    /// <summary>
    /// 关闭商品选购框
    /// </summary>
    public const int BUISCloseGetGoodPopup = 1002;
    /// <summary>
    /// 返回最终购买数量
    /// </summary>
    public const int BUISReturnShopingCost = 1003;
    /// <summary>
    /// 开启货币不足提示框
    /// </summary>
    public const int BUISOpenLackCurrency = 1006;
    /// <summary>
    /// 关闭货币不足提示框
    /// </summary>
    public const int BUISCloseLackCurrency = 1007;
    /// <summary>
    /// 开启结果提示框
    /// </summary>
    public const int BUISOpenPopupTip = 1008;
    /// <summary>
    /// 关闭结果提示框
    /// </summary>
    public const int BUISClosePopupTip = 1009;
    /// <summary>
    /// 返回选择的商城类型（金币商城、钻石商城……）
    /// </summary>
    public const int BUISReturnSelectShopType = 1004;
    /// <summary>
    /// 返回当前选购的商品
    /// </summary>
    public const int BUISBackShopingGood = 1005;

}
