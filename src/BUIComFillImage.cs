/*
 * Draws one progress value in 0..1 onto an Image. Simple images are resized along one axis from
 * the full size captured on first enable and hidden below 2%; Filled images get fillAmount set;
 * other types are resized without hiding.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 填充相关算法
/// （可以分为空填充，半填充，全填充）
/// Simple（Filled填充方式支持）
/// Filled（Filled填充方式支持）
/// 
/// 
/// SetFillAmount()外部填充接口函数
/// 
/// </summary>
[SerializeField]
public class BUIComFillImage : MonoBehaviour
{
	public Image FillImage;
	public RectTransform mFillTex;
	//使用的进度图的宽高信息
	private float mFillWidth;
	private float mFillHeight;

	/// <summary>
	/// 填充的方向 true表示垂直方向  false为水平方向
	/// </summary>
	public bool IsHeight = false;

	/// <summary>
	/// 免得多个脚本没有启动顺序的初始化问题
	/// </summary>
	private bool mIsInited;
	void Awake()
	{
		if (mFillTex == null)
		{
			mFillTex = transform as RectTransform;
		}
	}
	void OnEnable()
	{
		// Initialising once keeps a later re-enable, for example after SetFillAmount hid the
		// object, from capturing the shrunken size as the full size.
		if (mIsInited)
		{
			return;
		}
		InitFillImage();
		mIsInited = true;
	}
	// Use this for initialization
	void Start()
	{
	}

	/// <summary>
	/// 设置填充进度 相对于本组件的
	/// </summary>
	/// <param name="_fillAmount"></param>
	public void SetFillAmount(float _fillAmount)
	{
		if (mFillTex == null)
		{
			// 中断本次执行，跳出到外部执行，不需要返回内容
			return;
		}
		if (_fillAmount < 0.0f)
		{
			_fillAmount = 0.0f;
		}
		else if (_fillAmount > 1.0f)
		{
			_fillAmount = 1.0f;
		}
		if (FillImage.type == Image.Type.Simple)
		{
			Vector2 _sizeDelta = Vector2.zero;
			if (!IsHeight)
			{
				// A full width of 237 at 0.5 gives a width of 118.5 with the height unchanged.
				_sizeDelta.Set(mFillWidth * _fillAmount, mFillHeight);
			}
			else
			{
				_sizeDelta.Set(mFillWidth, mFillHeight * _fillAmount);
			}
			// Below 0.02 the object is deactivated rather than drawn as a sliver; any value at or
			// above it reactivates it.
			if (_fillAmount < 0.02f)
			{
				if (gameObject.activeInHierarchy)
				{
					gameObject.SetActive(false);
				}
			}
			else
			{
				if (!gameObject.activeInHierarchy)
				{
					gameObject.SetActive(true);
				}
			}
			mFillTex.sizeDelta = _sizeDelta;
		}
		else if (FillImage.type == Image.Type.Filled)
		{
			FillImage.fillAmount = _fillAmount;
		}
		else
		{
			Vector2 _sizeDelta = Vector2.zero;
			if (!IsHeight)
			{
				_sizeDelta.Set(mFillWidth * _fillAmount, mFillHeight);
			}
			else
			{
				_sizeDelta.Set(mFillWidth, mFillHeight * _fillAmount);
			}
			mFillTex.sizeDelta = _sizeDelta;
		}
	}

	private void InitFillImage()
	{
		if (FillImage == null)
		{
			FillImage = GetComponent<Image>();
			if (FillImage == null)
			{
				return;
			}
		}
		if (FillImage.type == Image.Type.Simple)
		{
			mFillTex = GetComponent<RectTransform>();
			if (mFillTex != null)
			{
				mFillWidth = mFillTex.sizeDelta.x;
				mFillHeight = mFillTex.sizeDelta.y;
				if (!IsHeight)
				{
					// The full size is stored first, then the bar starts empty along its fill
					// axis.
					mFillTex.sizeDelta = new Vector2(0.0f, mFillHeight);
				}
				else
				{
					mFillTex.sizeDelta = new Vector2(mFillWidth, 0.0f);
				}
			}
		}
		else if (FillImage.type == Image.Type.Filled)
		{

		}
	}
}
