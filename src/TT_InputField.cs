using UnityEngine;
using UnityEngine.UI;

public class TT_InputField : MonoBehaviour 
{
	public InputField Field;
	string str;
	// Use this for initialization
	void Start () 
	{
		Field = GetComponent<InputField>();
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	/// <summary>
	/// Logs the text on every change; str keeps the last value for Test_InputEnd.
	/// </summary>
	public void Test_InputFiled()
	{
		str = Field.text;
		Debug.Log("实时更新 = " + str);
	}

	public void Test_InputEnd()
	{
		str = Field.text;
		Debug.Log("输入结束换行 = " + str);
	}
}
