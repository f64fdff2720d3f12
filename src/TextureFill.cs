/*
 * Shows a 0-1 fillAmount on an Image each frame. A Filled image takes the value directly. A Sliced
 * image is resized so its width is fillAmount times the width it had when first enabled. Other
 * image types are left unchanged.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TextureFill : MonoBehaviour
{
    public Image image;
    [HideInInspector]
    public float fillAmount = 1f;

    private UnityEngine.UI.Image.Type type;
    private float fillAmountLast;
    private float fillWidth;
    private float fillHeight;
    private bool fullSizeRead;

    void Awake()
    {
    }

    void OnEnable()
    {
        if (image == null)
        {
            image = this.GetComponent<Image>();
        }

        if (image != null)
        {
            type = image.type;
            // Full size is captured only on the first enable, because SetPer later shrinks
            // sizeDelta and re-reading it would lower the reference. The image type is re-read on
            // every enable.
            if (!fullSizeRead)
            {
                fillWidth = image.rectTransform.sizeDelta.x;
                fillHeight = image.rectTransform.sizeDelta.y;
                fullSizeRead = true;
            }
        }
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        SetPer();
    }

    /// <summary>
    /// 设置面板百分比
    /// </summary>
    void SetPer()
    {
        if (image == null)
            return;

        if (fillAmount < 0)
        {
            fillAmount = 0;
        }
        else if (fillAmount > 1)
        {
            fillAmount = 1;
        }

        if(type == Image.Type.Filled)
        {
            image.fillAmount = fillAmount;
        }
        else if(type == Image.Type.Sliced)
        {
            Vector2 sizeData = Vector2.zero;
            // For example, a 200x40 image at 0.25 becomes 50x40; the height is kept.
            sizeData.Set(fillWidth * fillAmount, fillHeight);

            image.rectTransform.sizeDelta = sizeData;
        }

        fillAmountLast = fillAmount;
    }
}
