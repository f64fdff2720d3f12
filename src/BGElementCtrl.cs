/*
 * Moves its object along its own down direction at speed units per second.
 */
using UnityEngine;

public class BGElementCtrl : MonoBehaviour
{
    public float speed;

    private void Update()
    {
        transform.position -= transform.up * speed * Time.deltaTime;
    }
}
