/*
 * Lets other scripts swap the sprite shown by its renderer.
 */
using UnityEngine;

public class BGToken : MonoBehaviour
{
    public SpriteRenderer sR;
    public virtual void SetImage(Sprite _image)
    {
        sR.sprite = _image;
    }
}
