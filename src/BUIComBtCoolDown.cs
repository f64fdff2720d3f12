/*
 * Puts a button on cooldown when clicked: the Button component is disabled, durationTime counts
 * down at coolRate per second and drives the fill image, and the button re-enables at zero. A
 * click also asks the optional group to cool down its idle members.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIComBtCoolDown : MonoBehaviour
{
	public BUIComBtCoolDownGroup group;
	private Button button;
	public Image fill;
	public Image lockMark;

	public float coolRate;
	public float durationTime = 0.0f;
	public float durationTimeFixed = 0.0f;

	private bool isLock = false;

	// Use this for initialization
	void Start()
	{
		button = GetComponent<Button>();
		if (group != null)
		{
			group.Init(this);
		}
	}

	// Update is called once per frame
	void Update()
	{
		Cooling();
	}

	void Cooling()
	{
		if (isLock)
		{
			return;
		}
		// Counting only proceeds while the button is disabled; durationTimeFixed 3 with coolRate 1
		// runs the fill from 1 down over 3 s.
		if (button.isActiveAndEnabled)
		{
			return;
		}
		if (durationTime > 0f)
		{
			durationTime -= coolRate * Time.deltaTime;
			fill.fillAmount = durationTime / durationTimeFixed;
		}
		else
		{
			button.enabled = true;
		}
	}

	public bool IsLocked()
	{
		return isLock;
	}

	public void Lock()
	{
		if (!isLock)
		{
			isLock = true;
			lockMark.enabled = isLock;
		}
	}

	public void UnLock()
	{
		if (isLock)
		{
			isLock = false;
			lockMark.enabled = isLock;
		}
	}

	public void CoolDown()
	{
		button.enabled = false;
		durationTime = durationTimeFixed;
	}

	public bool IsCooling()
	{
		if (durationTime > 0f)
		{
			return true;
		}
		return false;
	}

	public void OnClick()
	{
		CoolDown();
		if (group != null)
		{
			group.CoolDownMember();
		}
	}
}
