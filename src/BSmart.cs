/*
 * Static holders for one shared BSTimer and one MSInput reference.
 */
using UnityEngine;

public class BSmart : MonoBehaviour {

	public static BSTimer TIMER;
	public static MSInput INPUT;

}
