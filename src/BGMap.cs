/*
 * Drives the speed of the EnviourmentSystem on the same object and reports a spawn factor for map
 * cells. ShowEX sets FactorNow to FactorCrt and raises speed by 0.2 every 0.03 seconds until it
 * reaches max. ShowNorm restores FactorNow to 1 and lowers speed by 0.1 until it reaches min.
 * ShowSL sets speed to 0.6 at once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// map env
/// </summary>
public class BGMap : MonoBehaviour
{
    public float min = 1;
    public float max = 5;
    public float FactorCrt = 0.2f;
    private bool InEX = false;
    public float FactorNow
    {
        get
        {
            if (InEX == false)
                return 1;
            return FactorCrt;
        }
    }

    private EnviourmentSystem ES;

    void Start ()
    {
        ES = GetComponent<EnviourmentSystem>();
    }
    
    #region API

    public void ShowNorm()
    {
        StartCoroutine(EX_NM());
    }

    public void ShowEX()
    {
        StartCoroutine(NM_EX());
    }
    public void ShowSL()
    {
        StartCoroutine(NM_SL());
    }

    #endregion

    System.Collections.IEnumerator NM_SL()
    {
        ES.speed = 0.6f;
        yield return 1;
    }

    System.Collections.IEnumerator NM_EX()
    {
        InEX = true;
        float _begin = Time.time;
        while (ES.speed < max)
        {
            // Going from 1 to 5 takes 20 steps, which is at least 0.6 seconds.
            ES.speed += 0.2f;
            yield return new WaitForSeconds(0.03f);
        }
        yield return 1;
    }

    System.Collections.IEnumerator EX_NM()
    {
        InEX = false;
        float _begin = Time.time;
        while (ES.speed > min)
        {
            ES.speed -= 0.1f;
            yield return new WaitForSeconds(0.03f);
        }
        yield return 1;
    }
}
