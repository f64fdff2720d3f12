/*
 * Shows a random sprite from spriteArray on the first child Image when it starts.
 */
using UnityEngine;

public class EFF_BulletMark : MonoBehaviour
{

    public Sprite[] spriteArray;
    private Sprite showSprite;
    void Start()
    {
        showSprite = this.GetComponentInChildren<UnityEngine.UI.Image>().sprite;
        RandomSprite();
    }
    /// <summary>
    /// 随机图片
    /// </summary>
   public void RandomSprite()
    {
        int k = 0;
        if (spriteArray.Length>0)
        {
            // The upper bound is exclusive, so any index from 0 to Length-1 can be chosen. With an
            // empty array, the check above leaves the current sprite.
            k = Random.Range(0,spriteArray.Length);
            showSprite = spriteArray[k];
            this.GetComponentInChildren<UnityEngine.UI.Image>().sprite = showSprite;
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
