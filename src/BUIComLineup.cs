using UnityEngine;

/// <summary>
/// use for equip choose,now it is hero choose
/// the top bar in presentation scene
/// </summary>
public class BUIComLineup : MonoBehaviour
{
    #region Unity Expand
    #endregion

    #region Using Mothed

    #endregion

    #region Internal
    // Use this for initialization
    void Start()
    {

    }
 

    // Update is called once per frame
    void Update () {
		
	}
    #endregion
}
