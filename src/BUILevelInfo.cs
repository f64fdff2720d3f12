using UnityEngine;

public class BUILevelInfo : MonoBehaviour
{
    public BUIRockText LevelRank;

    // Use this for initialization

    void OnEnable()
    {
        // Subscribes on every enable; OnDisable removes the handler again.
        BGCenter_Unlimited.UnlimitedCenter.CALLBACK_OnChangeCurFloor += ChangeCurFloor;
    }

    void OnDisable()
    {
        BGCenter_Unlimited.UnlimitedCenter.CALLBACK_OnChangeCurFloor -= ChangeCurFloor;
    }

    public void ChangeCurFloor(int _CurFloor)
    {
        var _floor = _CurFloor;
        // Updates are ignored while the object is inactive.
        if (LevelRank != null && gameObject.activeInHierarchy)
        {
            LevelRank.Text = string.Format("无尽挑战：第{0}层", _floor);
        }
    }
}
