/*
 * A map decoration that, on its first Init with a window, turns its up axis to point away from the
 * rotating map's centre point, using the offset of its anchored position from that point; later
 * calls do nothing.
 */
using UnityEngine;

public class UIMapUnit : MonoBehaviour {

    BUIMap win;


    private bool isInited = false;
    // Use this for initialization
    public void Init(BUIMap _win)
    {
        if (!isInited)
        {
            win = _win;
            RectTransform rect = this.transform as RectTransform;
            if (rect != null && _win != null)
            {
                Vector2 dir = rect.anchoredPosition - _win.manager.rotatedMap.ctrPoint;
                rect.up = dir;
            }
            isInited = true;
        }
    }

    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
