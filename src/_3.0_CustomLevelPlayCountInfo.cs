/*
 * Tracks how many times a level has been played against a limit.
 */
using UnityEngine;

[System.Serializable]
public class CustomLevelPlayCountInfo {

public int LevelID;
public int MaxCount;
public int CurrentCount;
public CustomLevelPlayCountInfo()
{
// A new instance allows 10 plays and starts with none used.
MaxCount=10;
CurrentCount=0;
}
}
