/*
 * Shows one reward slot: an image, a count text and a name text. UpInfo sets both texts at once,
 * but it looks the sprite up by name inside FolderName through BResourcesManager.GetCloneRes and
 * applies it only in that callback. Awake and Start both fill a missing image from the Image on
 * the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIChestIcon : MonoBehaviour
{

    public Image m_Image;
    public Text m_Count;
    public Text m_name;
    public string m_FolderName;

    #region 属性

    public Image ChestImage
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
    public Text ChestCount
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
    public Text ChestName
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
        get {
            return m_FolderName;
        }
        set {
            m_FolderName = value;
        }
    }


    #endregion
    
    void Awake()
    {
        if (ChestImage == null)
        {
            ChestImage = GetComponent<Image>();
        }
    }
    void Start()
    {
        if (ChestImage == null)
        {
            ChestImage = GetComponent<Image>();
        }
    }

    public void UpInfo(string _Sprite, string _Count, string _Name)
    {
        if (ChestImage != null)
        {
			// The sprite is set in the callback, so it can arrive after the texts change. A null
			// result leaves the previous sprite in place.
			BResourcesManager.GetCloneRes(FolderName, _Sprite, (BResourcesData _Data)=>
				{
					if(_Data!=null)
					{
						ChestImage.sprite = _Data.GetRes<Sprite>();
					}
				});
        }
        // The texts are not null-checked, unlike the image, so both Text references must be
        // assigned.
        ChestCount.text = _Count;
        ChestName.text = _Name;
    }
}
