/*
 * On each click of the required Button, tweens this transform's scale to To over Duration seconds
 * after DelayTime.
 */
using UnityEngine;

using UnityEngine.UI;
using DG.Tweening;

[RequireComponent(typeof(Button))]
public class BUIAnim_Button : MonoBehaviour {

	public	Vector3 From = Vector3.zero;
	public	Vector3 To;
	public	Ease	EaseType = Ease.Linear;

	public	float Duration;
	public	float DelayTime = 0f;

	private	Button	mButton;

	// Use this for initialization
	void Awake () 
	{
		mButton = gameObject.GetComponent<Button> ();
		if (mButton != null) {
			// The listener is registered once, in Awake.
			mButton.onClick.AddListener(OnPlayClickAnim);
		}
	}

	void Start () 
	{
	
	}

	void Update()
	{
	}

	void OnPlayClickAnim () 
	{
		transform.DOScale (To, Duration).SetEase (EaseType).SetDelay(DelayTime).OnStart(
			() =>
		{
			// This runs when the tween starts, which is after the delay. During the delay the
			// scale keeps its current value, then it snaps to From.
			transform.localScale = From;

		}).OnComplete(
			() =>
		{
			
		}
		);
	}



	
}
