using UnityEngine;
using UnityEngine.UI;

// 图集的每页展示， 每一页可以看做是一个 prefab， 根据不同的类型有不同的背包
public class BUIManualAtlasPage : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
