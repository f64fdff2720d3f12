/*
 * Holds a Unity UI Text reference; its lifecycle methods are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScoreTex : MonoBehaviour
{
    public Text text;

    void Start()
    {
    }

    void Update()
    {
    }
}
