/*
 * Holds three parallel lists of pending order ids, their pay data and their check counts. Once
 * started, a coroutine walks them without end, pausing half a second per entry and one second per
 * pass.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class BKAStoreWhileCheck : MonoBehaviour 
{
    public int CheckCount = 0;

    public List<string> ToCheckOrderIdList;
    public List<PayData> ToCheckPayDataList;
    public List<int> ToCheckCountList;

    

	public void Start () 
    {

	}

    public void AddCheckData()
    {
        
    }

    IEnumerator WhileCheckData()
    {
        // The entry count is read once when the coroutine starts, so entries added later are not
        // visited. All three lists must hold at least that many items, indexed by the same
        // position.
        int tmpList = ToCheckOrderIdList.Count;

        while (true)
        {
            for (int i = 0; i < tmpList; i++)
            {
                string tmpOrderId = ToCheckOrderIdList[i];
                PayData tmpPayData = ToCheckPayDataList[i];

                int tmpCheckCount = ToCheckCountList[i];

                yield return new WaitForSeconds(0.5f);
            }

            yield return new WaitForSeconds(1.0f);
        }
    }

    public void Callback_PayCheck()
    {
    }

    public void RemoveCheckData()
    {

    }

    public void AddGood()
    {
    }

    public void StartWhileCheckData()
    {
        // Start is refused only when all three lists are null; one non-null list is enough to
        // start.
        if (object.ReferenceEquals(ToCheckOrderIdList, null) 
            && object.ReferenceEquals(ToCheckPayDataList, null)
            && object.ReferenceEquals(ToCheckCountList, null))
        {
            return;
        }

        StartCoroutine(WhileCheckData());
    }

}
