/*
 * Displays one reward in a rank band. UpInfo requests the icon named _Sprite from FolderName and
 * writes "x" plus the count, so "3" becomes "x3". When nothing is assigned, Awake takes the Image
 * on this object and the first Text in its hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIRankItem : MonoBehaviour {
    public Image m_Image;
    public Text m_Text;
    public string m_FolderName = "Icon";
    public Image ItemImage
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
    public Text ItemText
    {
        get
        {
            return m_Text;
        }
        set
        {
            m_Text = value;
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
        if (ItemImage == null)
        {
            ItemImage = GetComponent<Image>();
        }

        if (ItemText == null)
        {
            ItemText = GetComponentInChildren<Text>();
        }
    }
    //更新信息
    public void UpInfo(string _Sprite, string _Count)
    {
        //图片路径不为空
        if (ItemImage != null)
        {
            // The loaded sprite arrives in the callback, and a null result keeps whatever sprite
            // was already there.
            BResourcesManager.GetCloneRes(FolderName, _Sprite, delegate(BResourcesData _Data)
            {
                //如果资源不为空
                if (_Data != null)
                {
                    //获得图片
                    ItemImage.sprite = _Data.GetRes<Sprite>();
                }
            });
        }
        ItemText.text = "x" + _Count;
    }
}
