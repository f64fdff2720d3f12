/*
 * An input-field control that relays typing to its parent window. Each edit sends the field's
 * current text by SendMessage under SubmitCall_0. Ending the edit sends it under SubmitCall_1 and
 * also posts message 5102 through the shared message pool, with Namle as the sender. Both call
 * names default from Namle when left empty.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class NIInputFiled : NIControl
{
    [SerializeField]
    private InputField m_InputField;
    [SerializeField]
    private Text m_PlaceHolderText;
    [SerializeField]
    private Text m_InputText;
    public string SubmitCall_0;
    public string SubmitCall_1;
    private string m_Text;

    // Use this for initialization
    void Awake ()
    {
        m_InputField = GetComponent<InputField>();
        // Listeners are added only when an InputField is on this same object. Without one, the
        // call names keep their inspector values and the child texts stay unset.
        if (m_InputField != null)
        {
            m_InputField.onValueChange.AddListener(OnInput);
            m_InputField.onEndEdit.AddListener(OnInputEnd);

            if (string.IsNullOrEmpty(SubmitCall_0) == true)
            {
                SubmitCall_0 = string.Format("On{0}InputFiled", Namle);
            }

            if (string.IsNullOrEmpty(SubmitCall_1) == true)
            {
                SubmitCall_1 = string.Format("On{0}InputEnd", Namle);
            }

            // Expects children named Placeholder and Text, each carrying a Text component.
            m_PlaceHolderText = transform.FindChild("Placeholder").GetComponent<Text>();
            m_InputText = transform.FindChild("Text").GetComponent<Text>();
        }

        // m_Text is set from edits and again at end of edit, so the end-of-edit message sends the
        // current text.
        m_Text = string.Empty;
    }

    protected override bool HandleMessage(int _MessageID, string _Sender, string _Reciver, int _L, int _H, object _Data)
    {
        if (base.HandleMessage(_MessageID, _Sender, _Reciver, _L, _H, _Data) == true)
        {
            switch (_MessageID)
            {
                default:
                    break;
            }
        }
        return true;
    }

    protected override void InterestAdd(ref List<int> _ListOfID)
    {
        base.InterestAdd(ref _ListOfID);
    }

    public  void OnInput(string _Str)
    {
        if (m_InputField != null)
        {
            m_Text = m_InputField.text;
        }

        if ( Window != null)
        {
            Window.SendMessage(SubmitCall_0, m_Text, SendMessageOptions.DontRequireReceiver);
        }
    }

    public  void OnInputEnd(string _Str)
    {
        if (m_InputField != null)
        {
            m_Text = m_InputField.text;
        }

        if (Window != null)
        {
            Window.SendMessage(SubmitCall_1, m_Text, SendMessageOptions.DontRequireReceiver);
        }

        if (NFrame.MessagePool != null)
        {
            // The pool message carries the final text as its data, so receivers other than the
            // window also see it.
            NFrame.MessagePool.Add(5102, Namle, NAMLEALL, 0, 0, m_Text);
        }
    }
}
