/*
 * A button control that passes clicks to its parent window as a SendMessage call named by
 * SubmitCall, then blocks further clicks until it is re-enabled. A click from the UI Button, or
 * message 3102, runs UIControlOnClick. That method clears CanEnvent, schedules the reset that
 * ResumeModel chooses, then calls the window. Message 3032 re-enables the button at once, and it
 * is the only way back for the rmByMessage model.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class NIButton : NIControl
{
    public enum ButtonResumModel
    {
        rmImidiatly = 0, 
        rmFast = 1,
        rmNormal = 2,
        rmSlow = 3,
        rmByMessage = 4,
    }

    public ButtonResumModel ResumeModel;
    public string SubmitCall;

    public Button mUIControl;

    protected override bool HandleMessage(int _MessageID, string _Sender, string _Reciver, int _L, int _H, object _Data)
    {
        if (base.HandleMessage(_MessageID, _Sender, _Reciver, _L, _H, _Data) == true)
        {
            switch (_MessageID)
            {
                case 3032:
                    ResumeCanEvent();
                    break;

                case 3102:
                    UIControlOnClick();
                    break;
            }
        }
        return true;
    }

    protected override void InterestAdd(ref List<int> _ListOfID)
    {
        base.InterestAdd(ref _ListOfID);

        _ListOfID.Add(3032);
        _ListOfID.Add(3102);
    }

    protected override void Awake()
    {
        base.Awake();

        if (string.IsNullOrEmpty(SubmitCall) == true)
        {
            // The default call name is built from Namle, so a Namle of Ok gives OnOkClick.
            SubmitCall = string.Format("On{0}Click", Namle);
        }
    }

    // Use this for initialization
    override protected void Start ()
    {
        base.Start();

        mUIControl = transform.GetComponentInChildren<Button>();
        mUIControl.onClick.AddListener(UIControlOnClick);
    }

    /// <summary>
    /// Calls ResumeCanEvent now, or schedules it by name with Invoke after 0.1, 0.5 or 1 second.
    /// rmByMessage leaves the button blocked until message 3032 arrives.
    /// </summary>
    protected void ResumeByModel()
    {
        switch (ResumeModel)
        {
            case ButtonResumModel.rmImidiatly:
                ResumeCanEvent();
                break;

            case ButtonResumModel.rmFast:
                Invoke("ResumeCanEvent", 0.1f);
                break;

            case ButtonResumModel.rmNormal: 
                Invoke("ResumeCanEvent", 0.5f);
                break;

            case ButtonResumModel.rmSlow:
                Invoke("ResumeCanEvent", 1.0f); 
                break;

            case ButtonResumModel.rmByMessage:
                //Do nothing
                break;
        }
    }

    public void UIControlOnClick()
    { 
        // Clicks that arrive while the button is blocked are dropped, so a second click before the
        // resume delay sends nothing.
        if ( CanEnvent == false)
        {
            return;
        }

        CanEnvent = false;

        ResumeByModel();

        if (Window != null)
        {
            Window.SendMessage(SubmitCall, this, SendMessageOptions.DontRequireReceiver);
        } 
    }

    public void ResumeCanEvent()
    {
        CanEnvent = true;
    }
}
