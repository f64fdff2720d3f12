/*
 * Holds one public angle value and has no behaviour of its own.
 */
using UnityEngine;

public class QYEdit : MonoBehaviour {

	public float angle;
}
