/*
 * Plays a ready animation with DOTween. show tweens levelName to color_LevelName and pulses Mid,
 * then Lift, then Right, each growing to 1.3 and shrinking back, with every step chained through
 * OnComplete. Reset shrinks all three to zero, fades the text out and clears BAScense's IsEnter
 * flag. instance holds the component that awoke most recently.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ReadySkillShow : MonoBehaviour 
{
    public Transform Lift;
    public Transform Mid;
    public Transform Right;
    public float Time;
    public bool Fin = true;
    public float DoSpeed = 0.1f;
    public static ReadySkillShow instance;

    Color32 color_LevelName = new Color32(17, 194, 251, 255);
    public Text levelName;

    public void Awake()
    {
        instance = this;
    }

	void Start () 
    {

    }

    void ScaleReady()
    {
        MidChange();
        // 字体刷新
        levelName.DOColor(color_LevelName, DoSpeed);
    }

    /// <summary>  Mid  </summary>
    void MidChange()
    {
       // Each step grows over DoSpeed seconds and shrinks over a fixed 0.1 seconds before the next
       // begins. With DoSpeed 0.1, the whole chain takes about 0.6 seconds.
       Mid.DOScale(1.3f, DoSpeed).SetEase(Ease.Linear).OnComplete( delegate  {
           Mid.DOScale(0.7858579f, 0.1f).SetEase(Ease.Linear).OnComplete(LiftChane);}); 
    }

    /// <summary>  左推  </summary>
    void LiftChane()
    {
        Lift.DOScale(1.3f, DoSpeed).SetEase(Ease.Linear).OnComplete(delegate { 
            Lift.DOScale(0.7858579f, 0.1f).SetEase(Ease.Linear).OnComplete(RightChange);});
    }

    /// <summary>  右推  </summary>
    void RightChange()
    {
        Right.DOScale(1.3f, DoSpeed).SetEase(Ease.Linear).OnComplete(delegate { Right.DOScale(0.7858579f, 0.1f).SetEase(Ease.Linear); });
    }

     
     public void show()
     {
         ScaleReady();
     }

     public void Reset()
     {
         Lift.DOScale(0f, DoSpeed);
         Mid.DOScale(0f, DoSpeed);
         Right.DOScale(0f, DoSpeed);
         levelName.DOColor(new Color(1, 1, 1, 0), DoSpeed);
         BAScense.mInstance.IsEnter = false;
     }
    
	// Update is called once per frame
	void Update () 
    {
      
	}
}
