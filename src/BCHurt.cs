/*
 * Carries the outcome of one BCombatMath.Attack call: the HP to subtract and a crit flag, which
 * Attack leaves false.
 */
using UnityEngine;
using UnityEngine.UI;

public class BCHurt{
	public float dHP;
	public bool IsCrit=false;
}
