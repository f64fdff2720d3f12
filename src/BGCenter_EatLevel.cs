/*
 * Battle center for eat levels that turns off the player's attacker after the base start.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGCenter_EatLevel : BGCenter 
{
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start ()
    {
        base.Start();
        PLAYER.AttackerOpen = false;
    }
}
