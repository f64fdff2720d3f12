/*
 * Represents one plane icon entry. Start loads the model named by ICON from the "ICON" group
 * through BRResourceMan and places a copy under ICONMount, or under this transform, with a reset
 * local transform. OnSelect writes this node's Index into the shower given by SetShower.
 */
using UnityEngine;
using UnityEngine.UI;


public class BUIComPlaneICONViewNode : MonoBehaviour
{
    public int PlaneID;
    public int Index;
    public Transform ICONMount;
    public Button button;
    public string ICON;
    protected BUI_PlaneShower mShower;
    protected GameObject mICON;
    // Use this for initialization
    void Start()
    {
        if (ICONMount == null)
        {
            ICONMount= transform;
        }
        if (string.IsNullOrEmpty(ICON))
        {
            return;
        }
        GameObject _item = BRResourceMan.GetMod("ICON", ICON);
        if (_item != null)
        {
            mICON = Instantiate(_item);
            if (mICON != null)
            {
                mICON.transform.SetParent(ICONMount);
                mICON.transform.localPosition = Vector3.zero;
                mICON.transform.localScale = Vector3.one;
                mICON.transform.localRotation = Quaternion.identity;
            }
        }
    }

    public void SetShower(BUI_PlaneShower _Shower)
    {
        mShower = _Shower;
    }

    /// <summary>
    /// The argument is ignored. The selection comes from Index, which the icon view's Loader
    /// assigns.
    /// </summary>
    public void OnSelect(int i)
    {
        if (mShower != null)
        {
            mShower.Index = Index; 
        }
    }
}
