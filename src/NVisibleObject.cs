/*
 * Object whose shown state is the GameObject's active flag, set in Awake from VisbleOnShow, with
 * an alpha value that is only stored here.
 */
using UnityEngine;

public class NVisibleObject : NBaseObject
{
	public bool VisbleOnShow = true;
	protected float mAlpha = 1;
    protected override void Awake()
    {
        base.Awake();
        CanVisible = VisbleOnShow;
    }

	protected  virtual void Start(){

	}
	public bool CanVisible
	{
		get { return GetCanVisible(); }
		set { SetCanVisible(value); }
	}

	protected virtual bool GetCanVisible()
	{
		// Reads false while any parent is inactive, even if this object is set active.
		return gameObject.activeInHierarchy;
	}
	protected virtual void SetCanVisible(bool _can)
	{
		gameObject.SetActive(_can);
	}
	public float Alpha
	{
		get { return GetAlpha(); }
		set { SetAlpha(value); }
	}

	protected virtual float GetAlpha()
	{
		return mAlpha;
	}

	protected virtual void SetAlpha(float _a)
	{
		mAlpha = _a;
	}
}
