using UnityEngine;
using System.Collections.Generic;
using SdkDataListener;
public class CSdkDataListener : MonoBehaviour {
    public List<CSdkDataBasic> SdkList;
    /// <summary>
    /// Static, so it is shared by every instance. A later listener of a type replaces the one
    /// registered before, which stays in the dictionary until then (BBase reads it at destroy).
    /// </summary>
    public static Dictionary<EnDataType, CSdkDataBasic> SdkDataDic;
	public void Awake() {
        if (SdkDataDic == null) { SdkDataDic = new Dictionary<EnDataType, CSdkDataBasic>(); }
        // Child listeners are appended to whatever was set in the inspector.
        SdkList.AddRange(GetComponentsInChildren<CSdkDataBasic>());
        foreach (CSdkDataBasic tmpData in SdkList)
        {
            SdkDataDic[tmpData.CurSdkListenerType] = tmpData;
        }
	
	}

    public static CSdkDataBasic ScheduleFuncWithType(EnDataType _Type)
    {
        CSdkDataBasic tmpData = null;
        // Returns null when no listener of this type exists or before any Awake has run.
        if (SdkDataDic != null && SdkDataDic.ContainsKey(_Type))
        {
            tmpData = SdkDataDic[_Type];
        }
        return tmpData;
    }
}
