/*
 * Whenever the slider changes, sends its value by method name to a target object, for example a
 * volume setter on the audio manager.
 */
using UnityEngine;
using UnityEngine.UI;


public class Test_ChangeVolumSlider : MonoBehaviour {

	private Slider m_Slider = null;
	public GameObject Target = null;
	public string m_Func;

	// Use this for initialization
	void Start () {

		m_Slider = GetComponent<Slider>();
	}
	

	public void OnValueChanged( float _Value )
	{
		// Sends the slider's own value rather than the argument, and does nothing if no receiver
		// has that method.
		if (Target != null && !string.IsNullOrEmpty(m_Func) && m_Slider != null ) Target.SendMessage(m_Func, m_Slider.value, SendMessageOptions.DontRequireReceiver);
	}
}
