/*
 * Store tab that, when clicked, tells the enclosing DTStore to switch to its ShopType with
 * BUISReturnSelectShopType. When no button is assigned, the Button on the same object is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIStoreTypeButton : BUIBaseModule
{
    public BShopType ShopType;

    public Button SelectButton;

    public BUIStoreTypeButton()
    {
    }

    protected override void Awake()
    {
        base.Awake();
        if (SelectButton == null)
        {
            SelectButton = GetComponent<Button>();
        }

        SelectButton.onClick.AddListener(OnSelectClick);
    }

    public void OnSelectClick()
    {
        if (m_ParentWindow == null)
        {
            m_ParentWindow = GetComponentInParent<DTStore>();
        }

        if (m_ParentWindow != null)
        {
            // The shop type travels boxed in the data argument, and DTStore unboxes it to reload
            // the shelf.
            m_ParentWindow.OnModuleCall(this, string.Empty, BUIStoreMessageDef.BUISReturnSelectShopType, 0, ShopType);
        }
    }
}
