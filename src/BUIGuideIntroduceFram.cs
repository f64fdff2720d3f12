/*
 * Text bubble of a guide frame: it finds its Text child if none is assigned and shows the given
 * string in it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 引导框的气泡
/// </summary>
public class BUIGuideIntroduceFram : MonoBehaviour
{
    public Text ShowIntroduceText;

    private BEventMappingNode mParent;

    private void Awake()
    {
        if (ShowIntroduceText == null)
        {
            ShowIntroduceText = GetComponentInChildren<Text>();
        }
    }

    public void InitIntroduceFram(BEventMappingNode _Parent)
    {
        mParent = _Parent;
    }

    public void InitTextContent(string _Content)
    {
        // Repeated here in case this runs before Awake has found the Text.
        if (ShowIntroduceText == null)
        {
            ShowIntroduceText = GetComponentInChildren<Text>();
        }
        if(ShowIntroduceText!=null)
        {
            ShowIntroduceText.text = _Content;
            // The text object is switched on whenever content is set.
            ShowIntroduceText.gameObject.SetActive(true);
        }
    }
}
