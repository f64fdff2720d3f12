/*
 * Marker component grouping the atlas pages of one manual; it has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

// 拥有相同Type的图集页面

public class BUIManualAtlasInfo : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
