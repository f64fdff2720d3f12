/*
 * Attaches as a component whose Start and Update do nothing.
 */
using NL;
using UnityEngine;

public class ATUISize : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
