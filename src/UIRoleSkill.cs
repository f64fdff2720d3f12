/*
 * Holds the icon image and the name and description texts for a role skill. Its coroutine waits
 * one frame, then keeps checking the current player's fighter hero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIRoleSkill : MonoBehaviour
{
    public Image skillIcon;
    public Text skillName;
    public Text skillDescribe;

    void Start()
    {
    }

    void Update()
    {
    }


    IEnumerator jiance()
    {
        yield return 0;

        while (true)
        {
            if (BBase.MY.NowMyRole.NowFighter.Hero)
                yield return 0;

        }
    }
}
