/*
 * Exposes a close button whose setter ignores assignments. OnClose hides that button's GameObject
 * when one is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBaseModel : IButtonClose
{
    private Button btClose;
    public Button BtClose
    {
        get { return btClose; }
        set { }
    }

    public void OnClose()
    {
        if (btClose != null)
        {
            btClose.gameObject.SetActive(false);
        }
    }
}
