namespace NL.U3D.UI.FSM
{
    /// <summary>
    /// Store module calls carried in _HParam. Each value is the BUIStoreMessageDef code that
    /// DTStore sends or handles for the same step: Send is BUISBackShopingGood (1005), then
    /// BUISOpenLackCurrency/BUISCloseLackCurrency (1006/1007) and BUISOpenPopupTip/BUISClosePopupTip
    /// (1008/1009).
    /// </summary>
    public enum EStoreModuleCallBackType : int
    {
        SMCBT_Send = 1005,
        SMCBT_OpenLackCurrencyWindows = 1006,
        SMCBT_CloseLackCurrencyWindows = 1007,
        SMCBT_OpenConfirmWindows = 1008,
        SMCBT_CloseConfirmWindows = 1009,
    }
}
