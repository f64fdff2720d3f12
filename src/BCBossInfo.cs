/*
 * Loads boss rows into a keyed IFBoss table through BCInfo.
 */
using UnityEngine;

public class BCBossInfo : BCInfo<IFBoss>
{

}
