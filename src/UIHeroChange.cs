/*
 * Holds a role id and a selection sound. On Start, if no BMChangeNowFighter is assigned, it uses
 * the nearest one on this object or its parents.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIHeroChange : MonoBehaviour
{
    public int RoleID;
    public BMChangeNowFighter BMchangeFigthers;
    public ICSoundEFF Mod_Select;

    void Start()
    {
        if (BMchangeFigthers == null)
            BMchangeFigthers = GetComponentInParent<BMChangeNowFighter>();
    }

    void Update()
    {
    }
}
