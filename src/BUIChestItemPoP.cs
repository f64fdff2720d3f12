/*
 * Holds the popup for a chest item and its button. Awake fills missing references from children,
 * and OnClickChest records the opening button, shows the popup and refreshes both.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

/// <summary>
/// Popup that shows one chest item; it hides itself on Start unless already opened, and is shown again by OnClickChest.
/// </summary>
public class BUIChestItemPoP : MonoBehaviour
{
    public BUIAWTaskChestProgressModule m_Owner;
    public BUIAWTaskChestProgressModule Owner
    {
        get { return m_Owner; }
        set { m_Owner = value; }
    }
    public BUIChestItem m_Item;
    public BUIChestItem ChestItem
    {
        get { return m_Item; }
        set { m_Item = value; }
    }
    public BUIChestItemBtn m_Button;
    public BUIChestItemBtn ChestButton
    {
        get { return m_Button; }
        set { m_Button = value; }
    }
    public BUIOpenChestBtn m_Who;
    public BUIOpenChestBtn Who
    {
        get { return m_Who; }
        set { m_Who = value; }
    }

    void Awake()
    {
        if (ChestItem == null)
        {
            ChestItem = GetComponentInChildren<BUIChestItem>();
        }
        if (ChestButton == null)
        {
            ChestButton = GetComponentInChildren<BUIChestItemBtn>();
        }
    }

    /// <summary>
    /// Set by OnClickChest so that Start, which runs once after the first activation, does not hide
    /// a popup opened before it ran.
    /// </summary>
    private bool m_Opened;

    void Start()
    {
        if (!m_Opened)
        {
            OnInit();
        }
    }

    public void OnInit()
    {
        gameObject.SetActive(false);
    }

    public void OnClickChest(BUIOpenChestBtn _Who)
    {
        Who = _Who;
        m_Opened = true;
        // Activating an object that has not started yet triggers Start, which now sees m_Opened as
        // true and keeps the popup visible.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        // Each child refresh is skipped when its reference is missing.
        if (ChestItem != null)
        {
            ChestItem.UpInfo();
        }
        if (ChestButton != null)
        {
            ChestButton.UpInfo();
        }
    }
}
