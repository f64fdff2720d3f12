/*
 * Shows one randomly chosen sprite from ComiceArray on the first Image found on this object or its
 * children. DoRandomComice returns true when it fails and false once a sprite is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class BALoader_Comics : MonoBehaviour {
    public  Image   ShowComice;
    public  Sprite [ ] ComiceArray;
    public int ImageIndex;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    //随机显示一张图
	public bool DoRandomComice(){
        ShowComice = GetComponentInChildren<Image>();
        if (ShowComice == null)
        {
            Debug.LogError("未获得组件");
            // A missing Image, an empty array or a null chosen entry each log an error and return
            // true; only the null-entry case also deactivates this object.
            return true;
        }
		if (ComiceArray.Length==0) {
			Debug.LogError ("没有图片");
			return true;
		}
        // The integer overload of Random.Range excludes the upper bound, so with 3 sprites the
        // index is 0, 1 or 2.
        ImageIndex = Random.Range(0, ComiceArray.Length);
        if (ComiceArray[ImageIndex] == null)
        {
            Debug.LogError("没有图片");
            gameObject.SetActive(false);
            return true;
        }
        ShowComice.sprite = (ComiceArray[ImageIndex]);
        return false;
	}
}
