/*
 * A dialog whose confirm button, if assigned, is wired in Awake to close it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DLNotYetOpen : Dialog
{
    public Button OnConfirmBtn;
  
    void Awake()
    {
        if (OnConfirmBtn!=null)
        {
            OnConfirmBtn.onClick.AddListener(OnClickConfirmBtn);
        }
    }

    void OnClickConfirmBtn()
    {
        CloseDialog();
    }
}
