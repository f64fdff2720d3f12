/*
 * Logs a message whenever a left click lands strictly inside the axis-aligned bounds of this
 * object's polygon collider.
 */
using UnityEngine;

public class BTTTTWin : MonoBehaviour
{
	public Collider2D BOS;

	// Use this for initialization
	void Start ()
	{
		BOS = GetComponent<PolygonCollider2D>();
	}

	// Update is called once per frame
	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// The four checks test the bounding box, so a click inside the box but outside the
			// polygon's shape still logs.
			if(mPos.x < BOS.bounds.max.x)
			{
				if(mPos.y < BOS.bounds.max.y)
				{
					if(mPos.x > BOS.bounds.min.x)
					{
						if(mPos.y > BOS.bounds.min.y)
						{
							Debug.Log("dasdasdasdasdasdasdas");
						}
					}
				}
			}
		}
	}
}
