/*
 * Checks each frame for the configured key, End by default, with an empty handler.
 */
using UnityEngine;
using UnityEngine.UI;


public class BGGOGOGOGOGOGOTTTT : MonoBehaviour 
{
    public KeyCode Key = KeyCode.End;

    private void Update()
    {
        if( Input.GetKeyDown( Key) )
        {
        }
    }
}
