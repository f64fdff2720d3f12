/*
 * Holds a static DailyGift array, shared game-wide and null until assigned.
 */
using UnityEngine;

public class GameSYSTEM : MonoBehaviour {
	public static int[] DailyGift;
}
