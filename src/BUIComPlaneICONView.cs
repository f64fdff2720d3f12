/*
 * Builds a set of plane icon nodes under this object. Show stores the shower, destroys the nodes
 * from any earlier call and starts Loader. Loader creates one copy of Mod_Node for each plane in
 * the shower's PlaneList. Each copy gets the plane's parsed ID, its position in the list, its icon
 * name and the shower, and is parented here with a reset local transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BUIComPlaneICONView : MonoBehaviour {
    public BUIComPlaneICONViewNode Mod_Node;
    public RectTransform Knob;
    public bool IsAutoChange;
    protected BUI_PlaneShower mShower;
    protected List<BUIComPlaneICONViewNode> mNodes = new List<BUIComPlaneICONViewNode>();

    // Use this for initialization
    void Start () {
    }

    public void Show(BUI_PlaneShower _shower)
    {
        mShower = _shower;
        foreach (var _node in mNodes)
        {
            Destroy( _node.gameObject);
        }
        mNodes.Clear();
        if (mShower != null)
        {
            StartCoroutine( Loader( mShower.PlaneList));
        }
    }

    IEnumerator Loader(BBPlaneList _list)
    {
        int tmpIndex = 0;
        foreach (var _plane in _list.mPlanes)
        {
            var _node = Instantiate(Mod_Node);
            if (_node != null)
            {
                // int.Parse throws on an ID that is not a number. The coroutine then stops at that
                // plane.
                _node.PlaneID = int.Parse( _plane.ID);
                _node.Index = tmpIndex++;
                _node.ICON = _plane.ICON;
                // When IsAutoChange is set, the node buttons are disabled, so the player cannot
                // pick a plane by hand.
                _node.button.enabled = !IsAutoChange;
                mNodes.Add(_node);
                if (mShower != null)
                {
                    _node.SetShower(mShower);
                }
                _node.transform.SetParent(transform);
                _node.transform.localPosition = Vector3.zero;
                _node.transform.localScale = Vector3.one;
                _node.transform.localRotation = Quaternion.identity;
            }
        }
        // All nodes are created within one frame, before this single yield.
        yield return 1;
    }

}
