/*
 * Window that, on each enable, fades BackOCC from transparent black to BackColor over
 * ChangeColorSp seconds and plays Mod_SE_Slow if set.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using NL.U3D.UI.WindowFram;

public class DTTouchHovring : DeskTop
{
    //返回按钮
    public Image BackOCC;
    public Color BackColor;
    public float ChangeColorSp = 0.5f;
    //按钮点击音效
    public ICSoundEFF Mod_SE_Slow;

	// Use this for initialization
	void Start () 
    {
	
	}

    public void OnEnable()
    {
        BackOCC.DOKill();
        BackOCC.color = new Color(0, 0, 0, 0);
        // SetUpdate(true) runs the tween on unscaled time, so it still plays when timeScale is 0.
        BackOCC.DOColor(BackColor, ChangeColorSp).SetUpdate(true);
        if (Mod_SE_Slow != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Slow);
        }
    }
	// Update is called once per frame
	void Update () 
    {
	
	}
}
