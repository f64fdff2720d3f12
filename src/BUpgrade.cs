/*
 * RoleEnhance returns 0 for any role id.
 */
using NL;
using UnityEngine;

public class BUpgrade : MonoBehaviour
{
    public static int RoleEnhance(int _roleID)
    {
        return 0;
    }
}
