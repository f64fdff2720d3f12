/*
 * Sends the game to the intro scene whenever BBase.DEPOT has not been set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BAForceFromIntro : MonoBehaviour
{
    void Awake()
    {
        if (BBase.DEPOT == null)
        {
            SceneManager.LoadScene("sc_intro");
        }
    }
}
