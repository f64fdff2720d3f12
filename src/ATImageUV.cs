/*
 * Scrolls a RawImage's texture by moving its uvRect offset every frame at UVSpeed units per
 * second, keeping width and height. For example, UVSpeed (0.5, 0) moves x by 0.5 each second.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RawImage))]
public class ATImageUV : MonoBehaviour
{
    public Vector2 UVSpeed;
    private RawImage mImage;

    private void Awake()
    {
        mImage = GetComponent<RawImage>();
    }

    private void Update()
    {
        if (mImage != null)
        {
            Rect _r = mImage.uvRect;
            _r.Set(mImage.uvRect.x + UVSpeed.x * Time.deltaTime, mImage.uvRect.y + UVSpeed.y * Time.deltaTime,
                mImage.uvRect.width, mImage.uvRect.height);
            mImage.uvRect = _r;
        }
    }
}
