/*
 * Links a word to a set of actions: when RequestAIWord gets a word equal to NerveWord, ignoring
 * case, Nerver fires every BAIAction under this object.
 */
using UnityEngine;

[AddComponentMenu("DMX/AI/ActionNerve")]
public class BAINerve : MonoBehaviour {
	
	[HideInInspector]
	public BAIWordType WordType;
	[HideInInspector]
	public string NerveWord;
	[HideInInspector]
	public int mNumFor;
	
	protected BAIAction[] mActions;
	[HideInInspector]
	public BAI AI;
	
	void Awake()
	{
		AI=transform.GetComponentInParent<BAI>();
		mActions=GetComponentsInChildren<BAIAction>();
	}
	
	protected void RequestAIWord(string _word)
	{
		if(string.IsNullOrEmpty(_word))	return;
		// NerveWord must be non-null here, or ToLower throws.
		if(_word.ToLower()!=NerveWord.ToLower())	return;
		Nerver();

	}
	
	public void Nerver()
	{
		foreach(var _action in mActions)
		{
			_action.Action();
		}
	}
}
