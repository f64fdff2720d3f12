/*
 * Ends the current level with the configured result when the key, End by default, is pressed.
 */
using UnityEngine;

public class BGCenterTTTT : MonoBehaviour
{
    public KeyCode Key = KeyCode.End;

    public BGLevelResultType Result = BGLevelResultType.lrtSuccess;

    private void Update()
    {
        if (Input.GetKeyDown(Key))
        {
            BGCenter.LEVEL.End(Result);
        }
    }
}
