/*
 * Toggles the game clock and tweens a pause image up.
 */
using UnityEngine;
using DG.Tweening;

public class GamePause:MonoBehaviour
{
    public bool IsPause;
    private float timeS;
    public Transform PauseIM;
    void Start()
    {
        // Starts true, so the first Pause call sets timeScale to 0.
        IsPause=true;
    }
    void Update()
    {
    }

    public void Pause()
    {
        if(IsPause)
        {
            Time.timeScale=0;
            IsPause=!IsPause;
        }
        else
        {
            Time.timeScale=1;
            IsPause=!IsPause;
        }
    }
    public void PauseGame()
    {
        // SetUpdate(true) keeps this tween running while timeScale is 0.
        PauseIM.DOScale(1.0f, 1.0f).SetUpdate(true);
    }
}
