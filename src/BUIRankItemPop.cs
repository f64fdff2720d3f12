/*
 * Popup container under a BUIRankingWindow. It hides itself in Start, and ShowPop and HidePop
 * toggle it by switching its GameObject's active state.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIRankItemPop : MonoBehaviour {
    public BUIRankingWindow m_Owner;
    public BUIRankingWindow Owner
    {
        get
        {
            return m_Owner;
        }
        set
        {
            m_Owner = value;
        }
    }
    void Awake()
    {
        if (Owner == null)
        {
            Owner = GetComponentInParent<BUIRankingWindow>();
        }
    }
    void Start()
    {
        HidePop();
    }
    public void ShowPop()
    {
        gameObject.SetActive(true);
    }
    public void HidePop()
    {
        gameObject.SetActive(false);
    }
}
