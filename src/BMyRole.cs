/*
 * Holds one owned role with its ID, level and hangar config, plus its fighters keyed by plane ID,
 * and converts to and from the save record. FromSaving creates a child GameObject with a
 * BMyFighter for each saved plane, and AsSaving writes each of them back.
 */
using UnityEngine;
using System.Collections.Generic;

public class BMyRole : MonoBehaviour
{
	public int RoleID;
	public int RoleLevel;
	public int UnlockState;
	public BHRole RoleInfo;

    public int MaxPlane = 0;

    private BMyFighter mNowFighter;
    public Dictionary<int, BMyFighter> Planes = new Dictionary<int, BMyFighter>();

	public BUHero MyHero
	{
		get
		{
			if (NowFighter != null) return NowFighter.Hero;
			return null;
		}
	}

    public float RoleCombatPoint
    {
        get
        {
            float p = 0f;
            return p;
        }
    }

    public BMyFighter NowFighter
    {
        get { return mNowFighter; }
        set { mNowFighter = value; }
    }

	/// <summary>
	/// Looked up again from BBase.HANGAR on every read, so it follows changes to RoleLevel.
	/// </summary>
	public BHRoleLevel LevelInfo
	{
		get
		{
			return BBase.HANGAR.GetRoleLeve(RoleID, RoleLevel);
		}
	}

	public BDItemGroup RoleCost
	{
		get
		{
			// Parsed again from the config string on every read, with ';' separating entries.
			var result = BDItemGroup.CreateFromStr(RoleInfo.spend, ';');
			return result;
		}
	}

	public BDItemGroup EnhanceCost
	{
		get
		{
			var result = BDItemGroup.CreateFromStr(LevelInfo.spend, ';');
			return result;
		}
	}

	public void FromSaving(BSaving.SFRoleInfo _saving)
	{
		RoleID = _saving.ID;
		RoleLevel = _saving.Level;
		RoleInfo = BBase.HANGAR.GetRole(RoleID);
		
		// Returns before touching Planes when the role or its level is missing from config, so any
		// existing fighters stay.
		if (RoleInfo == null || LevelInfo == null) return;

        Planes.Clear();
        for (int i = 0; i < _saving.Planes.Length; i ++)
        {
            var go = new GameObject("Plane" + _saving.Planes[i].ID.ToString());
            go.transform.SetParent(transform);

            var plane = go.AddComponent<BMyFighter>();
            plane.FromSaving(_saving.Planes[i]);
            plane.Owner = this;

            // Dictionary.Add throws if two saved planes share a PlaneID.
            Planes.Add(plane.PlaneID, plane);
        }
        MaxPlane = _saving.Planes.Length;
	}

	public BSaving.SFRoleInfo AsSaving
	{
		get
		{
			var result = new BSaving.SFRoleInfo(RoleID, RoleLevel);
            
            var ps = new List<BSaving.SFPlaneInfo>();

            foreach (var p in Planes)
            {
                ps.Add(p.Value.AsSaving);
            }

            result.Planes = ps.ToArray();
			return result;
		}
	}

    public BMyFighter GetMyFighter(int _ID)
    {
        if (Planes.ContainsKey(_ID))
            return Planes[_ID];
        else
            return null;
    }

    /// <summary>
    /// Returns 0 when the role has no fighter with that ID.
    /// </summary>
    public int GetMyFighterUnlockState(int _ID)
    {
        int nState = 0;
        BMyFighter tmpFighter = GetMyFighter(_ID);

        if (tmpFighter != null)
        {
            nState = tmpFighter.UnlockState;
        }

        return nState;
    }
}
