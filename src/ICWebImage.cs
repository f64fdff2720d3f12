/*
 * Loads a texture from a URL over WWW and shows it as the sprite of the Image on the same object.
 * Loading starts either from the inspector URL at Start or from LoadImage. LoadImage makes the
 * image transparent until a texture arrives and can take a callback for when loading ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;

[RequireComponent(typeof(UnityEngine.UI.Image))]
public class ICWebImage : MonoBehaviour 
{
    public string URL;
    public float MaxWait = 3.0f;
    private UnityEngine.Events.UnityAction mOnComplete;
    private UnityEngine.UI.Image mImage;
    void Awake()
    {
        mImage = GetComponent<UnityEngine.UI.Image>();
    }
	void Start () {
        if (!string.IsNullOrEmpty(URL))
        {
            StartCoroutine(Loader());
        }
	}
    /// <summary>
    /// 载入图像
    /// </summary>
    /// <param name="_url">图像的资源地址</param>
    /// <param name="_OnComplete">载入完成后的回调</param>
    public void LoadImage(string _url, UnityEngine.Events.UnityAction _OnComplete = null)
    {
        if (!object.ReferenceEquals( mImage, null))
        {
            // Alpha 0 hides the old sprite while the new one loads; a successful load sets the
            // colour back to white.
            mImage.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        }
        URL = _url;
        mOnComplete = _OnComplete;
        if (!string.IsNullOrEmpty(URL))
        {
            StartCoroutine(Loader());
        }
    }
    private IEnumerator Loader()
    {
        float _A = Time.time;
        WWW www = new WWW(URL);
        yield return www;

        while (!www.isDone)
        {
            // On timeout the coroutine ends without calling mOnComplete, and the image keeps its
            // previous colour.
            if (Time.time - _A > MaxWait) { yield break; }
            yield return 0;
        }
        Texture2D _tex = (www.isDone && string.IsNullOrEmpty(www.error)) ? www.texture : null;
        if (_tex != null)
        {
            mImage.sprite = Sprite.Create(
                    _tex,
                    new Rect(0, 0, _tex.width, _tex.height),
                    Vector2.zero);
            mImage.color = Color.white;
        }
        // Called after any finished download, including an error or a reply that isn't an image.
        if (mOnComplete != null) { mOnComplete(); }
        yield return 1;
    }

    /// <summary>
    /// 设置适应图片大小
    /// </summary>
    public void SetNativeSize()
    {
        if (mImage != null) {
            mImage.SetNativeSize();
        }
    }
    /// <summary>
    /// 设置完成后的图片颜色
    /// </summary>
    public Color ImageColor { 
        get{
            Color result = Color.white;
            if (mImage != null)
            {
                result = mImage.color;
            }
            return result;
        }
        set {
            if (mImage != null)
            {
                mImage.color = value;
            }
        }
    }
}
