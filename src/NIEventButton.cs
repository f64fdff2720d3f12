/*
 * A UI button that reports its press state and drag motion to its parent window by SendMessage.
 * Pressing sets IsSelected and records the mouse position. While it is selected, Update sends the
 * mouse movement since the previous frame as On<name>Drag. Releasing clears the selection at the
 * end of the frame, leaving the button clears it at once, and each assignment to IsSelected sends
 * On<name>Selected.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NIEventButton : Button 
{
    protected NIWindow Window = null;

    public bool mIsSelected = false;
    public Vector3 DragDelt;
    private Vector3 _oldpos = Vector3.zero; 

    public bool IsSelected
    {
        get
        {
            return mIsSelected;
        }
        set
        {
            if (mIsSelected != value)
            {
                mIsSelected = value;
            }

            // The window is told on every assignment, even when the value did not change, so
            // repeated false assignments send repeated messages.
            if (Window != null)
            {
                Window.SendMessage(string.Format("On{0}Selected", name), mIsSelected, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    // Use this for initialization
    protected override  void Awake()
    {
        base.Start();

        Window = transform.GetComponentInParent<NIWindow>();
    }

    public override  void OnMove(AxisEventData eventData)
    {
        base.OnMove(eventData);

        Debug.Log("MOVE");
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);

        IsSelected = true;
        _oldpos = Input.mousePosition;   
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        StartCoroutine(setter());
    }

    IEnumerator  setter()
    {
        yield return new WaitForEndOfFrame();
        IsSelected = false;
    }

    public override  void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);

        IsSelected = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsSelected == true)
        {
            // The Vector3 difference is narrowed to a Vector2, which drops z.
            Vector2 _move = Input.mousePosition - _oldpos;
            _oldpos = Input.mousePosition;
            if (Window != null)
            {
                Window.SendMessage(string.Format("On{0}Drag", name), _move, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
