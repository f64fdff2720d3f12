/*
 * Plane unit that, during LoadInfo, configures its attack points from the attack-point strings in
 * the plane info.
 */
using NL;
using UnityEngine;

public class BUPlane : BUUnit
{
    public BUPlane()
    {

    }
    /// <summary>
    /// Each ';' entry has the form key=name,angle,speed,life,status. A key from 1 to FPoints.Length
    /// selects Attacker[key - 1], e.g. "2=gun,0,5,3,1" loads gun into the second point.
    /// </summary>
    public void LoadAP(string _info)
    {
        if (string.IsNullOrEmpty(_info)) return;
        string[] _info_attr = _info.Split(new char[]{ ';' });
        foreach (string _i in _info_attr)
        {
            nill _key, _value;
            NLString.LeftAndRight(_i, "=", out _key, out _value);
            int ap = _key.AsInt;
            string[] _wupin = _value.ToString().Split(new char[]{ ','});
            string _name = string.Empty;
            float _NoAngle = 0.0f;
            float _speed = 0.0f;
            float _life = 0.0f;
            float _status = 0.0f;

            if (ap > 0 && ap <= (Attacker.FPoints.Length) && _wupin != null && _wupin.Length >= 4)
            {
                // A parse failure is swallowed and keeps the values parsed before it; entries with
                // no name or a speed of 0 or less are then skipped.
                try
                {
                    _name = _wupin[0];
                    _NoAngle = float.Parse(_wupin[1]);
                    _speed = float.Parse(_wupin[2]);
                    _life = float.Parse(_wupin[3]);
                    _status = float.Parse(_wupin[4]);
                }
                catch { }
                if (!string.IsNullOrEmpty(_name) && _speed > 0)
                    Attacker[ap - 1].LoadCombater(_name, _NoAngle, _speed, _life, _status);
            }
        }
    }

    public override void LoadInfo(IFUnit _info)
    {
        base.LoadInfo(_info);
        // Runs after the base has set attack and life and called Live.
        IFPlane _planeinfo = _info as IFPlane;
        LoadAP(_planeinfo.ap1);
        LoadAP(_planeinfo.ap2);
        LoadAP(_planeinfo.ap3);
        LoadAP(_planeinfo.ap4);
        LoadAP(_planeinfo.cp1);
        LoadAP(_planeinfo.cp2);
    }
}
