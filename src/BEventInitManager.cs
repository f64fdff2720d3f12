/*
 * Collects every BEventMappingNode under this object, inactive ones included, and has each
 * register itself with the guide system through RegisterMappingNode, which hands it to BBase.
 */
using System.Collections.Generic;
using UnityEngine;

public class BEventInitManager : MonoBehaviour {

    /// <summary>
    /// 临时存储取到的初始化列表
    /// </summary>
    public List<BEventMappingNode> mMappingNodeList;

    #region 新引导方法
    /// <summary>
    /// 初始化所有场景中的引导事件功能
    /// </summary>
    /// <returns>The event mapping node list.</returns>
    public void InitEventMappingNodeList()
    {
        if (object.ReferenceEquals(mMappingNodeList, null))
            mMappingNodeList = new System.Collections.Generic.List<BEventMappingNode>();

        BEventMappingNode[] arr = this.GetComponentsInChildren<BEventMappingNode>(true);
        // AddRange appends to what the list already holds, so a second call registers earlier
        // nodes again; null entries are skipped below.
        if (!object.ReferenceEquals(arr, null))
            mMappingNodeList.AddRange(arr);

        if (!object.ReferenceEquals(mMappingNodeList, null))
        {
            foreach (BEventMappingNode mappingNode in mMappingNodeList)
            {
                if (object.ReferenceEquals(mappingNode, null))
                    continue;
                mappingNode.RegisterMappingNode();
            }
        }
    }
    #endregion
}
