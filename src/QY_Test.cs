/*
 * Test component: in Update, pressing A sends BBase.MY a tpConsumeGolden task event with the
 * inspector value Count, but only when BBase.MY is set.
 */
using UnityEngine;
using System.Collections.Generic;
public class QY_Test : MonoBehaviour{
    public string Log;
    public BMyMap MyMap;
	void Start () {
	}
    public int Count;

    //键类型
    public enum KeyType
    {
        kt1,
    }

    public KeyType Key = KeyType.kt1;

    public Dictionary<KeyType, string> DicTest = new Dictionary<KeyType, string>();

    public void Set()
    {
    }

    public int RoleLevel = 1;

    void Update()
    {
        // There are no braces here, so the A key check governs only the if block that follows.
        if (Input.GetKeyDown(KeyCode.A))
            if (BBase.MY != null)
            {
                BBase.MY.TaskEvent(BTaskData.TaskType.tpConsumeGolden, Count);
            }
        if (Input.GetKeyDown(KeyCode.N))
        {
            BItemData tmpData = new BItemData();
            tmpData.ID = 100;
            tmpData.Count = 200;
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            BItemData tmpData = new BItemData();
            tmpData.ID = 100;
            tmpData.Count =10;
        }
    }

    public void Init()
    {
    }
}
