/*
 * Button that leaves the achievement window and opens another window, chosen in the Inspector by
 * GoType.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Image and Button are required so that Awake can take the Button from this same object.
/// </summary>
[RequireComponent(typeof(Image))]
[RequireComponent(typeof(Button))]
public class BUIGoCompleteMission : MonoBehaviour
{
    public BUIAchievementWindow m_Win;
    public BUIAchievementWindow Window
    {
        get { return m_Win; }
        set { m_Win = value; }
    }
    public Button m_Button;
    public Button GoButton
    {
        get { return m_Button; }
        set { m_Button = value; }
    }
    public EDTWindowType m_Type;
    public EDTWindowType GoType
    {
        get { return m_Type; }
        set { m_Type = value; }
    }

    void Awake()
    {
        if (Window == null)
        {
            Window = GetComponentInParent<BUIAchievementWindow>();
        }
        if (GoButton == null)
        {
            GoButton = GetComponent<Button>();
        }
        // The listener is added once in Awake. A click first returns from the parent achievement
        // window if one was found, then opens the GoType window through DTRoot.
        GoButton.onClick.AddListener(() => OnClick());
    }

    public void OnClick()
    {
        if (Window != null)
        {
            Window.OnReturn();
        }
        DTRoot.OPEN(GoType);
    }
}
