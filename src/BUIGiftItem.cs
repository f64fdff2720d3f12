/*
 * Shows one gift entry: an icon loaded from FolderName through BResourcesManager, a count prefixed
 * with "x", and a name. Awake takes the Image on this object when none is assigned and resets an
 * empty folder name to "Icon".
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIGiftItem : MonoBehaviour {
    public Image m_Image;
    public Text m_Count;
    public Text m_name;
    public string m_FolderName = "Icon";

    public Image GiftImage
    {
        get
        {
            return m_Image;
        }
        set
        {
            m_Image = value;
        }
    }
    public Text GiftCount
    {
        get
        {
            return m_Count;
        }
        set
        {
            m_Count = value;
        }
    }
    public Text GiftName
    {
        get
        {
            return m_name;
        }
        set
        {
            m_name = value;
        }
    }
    public string FolderName
    {
        get
        {
            return m_FolderName;
        }
        set
        {
            m_FolderName = value;
        }
    }

    void Awake()
    {
        if (GiftImage == null)
        {
            GiftImage = GetComponent<Image>();
        }

        // Only the empty string is reset; a null folder name is left as null.
        if (FolderName == string.Empty)
        {
            FolderName = "Icon";
        }
    }

    //更新信息
    public void UpInfo(string _Sprite, string _Count, string _Name)
    {
        //图片路径不为空
        if (GiftImage != null)
        {
            // The sprite is set in the callback, and a null result keeps the current sprite.
            BResourcesManager.GetCloneRes(FolderName, _Sprite, delegate(BResourcesData _Data)
            {
                //如果资源不为空
                if (_Data != null)
                {
                    //获得图片
                    GiftImage.sprite = _Data.GetRes<Sprite>();
                }
            });
        }
        // Text is set right away, so "12" shows as "x12".
        GiftCount.text = "x" + _Count;
        GiftName.text = _Name;
    }
}
