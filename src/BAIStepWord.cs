/*
 * Sends Word through the owning step after each step begin: it waits Delay, then after Time plus a
 * random jitter within plus or minus Noice it sends once (ctTime) or repeats forever (ctDuration),
 * until the step-end message stops the coroutine.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("SOLDANEX/AI/StepWord")]
public class BAIStepWord : MonoBehaviour
{
	public enum BAIClockType
	{
		ctTime,
		//表示在StepTime内total
		ctDuration
		//Step中每秒StepTime
	}
	
	public float Time=1.0f;
	public BAIClockType ClockType;
	public string Word="ATT";
	public float Delay;
	public float Noice;

	public BAIStep Owner;
	// Use this for initialization
	void Awake ()
	{
		Owner=GetComponent<BAIStep>();
	}
	
	protected void RequestStepBegin()
	{
		// Stopping first keeps a repeated step begin from running two counters at once.
		StopAllCoroutines();
		StartCoroutine(Counter());
		//至于Step自己的结束不必专门进行。
	}
	
	IEnumerator Counter()
	{
		
		yield return new WaitForSeconds(Delay);
		
		if(ClockType==BAIClockType.ctDuration)
		{
			while(true)
			{
				yield return new WaitForSeconds(Time+Random.Range(-1*Noice,Noice));
				Owner.SendWord(Word);				
			}
		}
		else
		{
			
			yield return new WaitForSeconds(Time+Random.Range(-1*Noice,Noice));
			Owner.SendWord(Word);
			yield return 1;
		}
	}
	
	protected void RequestStepEnd()
	{
		StopAllCoroutines();
	}
}
