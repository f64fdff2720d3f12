/*
 * Return button that plays its click sound when one is set, then opens the EDT_MS_Main window
 * through DTRoot.
 */
using UnityEngine;
using UnityEngine.UI;
public class BUIHangarReturnBtn : BUIBaseButtonComponent
{
    public ICSoundEFF Mod_SE_NormalBt;
    void Start()
    {
    }

    void Update()
    {
    }

    protected override void OnClick()
    {
        base.OnClick();
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
        DTRoot.OPEN(EDTWindowType.EDT_MS_Main);
    }
}
