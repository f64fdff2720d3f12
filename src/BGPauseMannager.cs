/*
 * Pauses and resumes a battle and leaves it for the main menu. Pausing sets Time.timeScale to 0,
 * takes touch movement focus off the current hero and scales the pause panel in. Resuming reverses
 * each of those steps and reopens the battle window. The buttons wired in Awake use ShowWindow and
 * CloseWindow, while PauseGame switches between the two states based on IsPause.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// ingame pause and unpause
/// and return the main menu
/// </summary>
public class BGPauseMannager : MonoBehaviour
{
    public Transform PauseIM;
    public Transform PausaeBackOCC;
    public bool IsPause = false;
    public ICSoundEFF Mod_SE_NormalBt;
    public ICSoundEFF Mod_SE_ReturnBt;
    public Button PauseBtn;
    public Button ExitGameBtn;
    public Button ReturnGameBtn;

    void Awake()
    {
        if (PauseBtn != null)
        {
            PauseBtn.onClick.AddListener(ShowWindow);
        }
        if (ExitGameBtn != null)
        {
            ExitGameBtn.onClick.AddListener(Exit);
        }
        if (ReturnGameBtn != null)
        {
            ReturnGameBtn.onClick.AddListener(CloseWindow);
        }
    }
	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// player tap the pause button
    /// </summary>
    public void onClickPauseBtn()
    {
        //Pause the game
        PauseGame();
        //show pause games
        ShowPauseGames();
    }

    /// <summary>
    /// pause the game
    /// </summary>
    public void PauseGame()
    {
        if(IsPause == false)
        {
            Time.timeScale = 0;
            // While paused, the hero stops receiving touch movement; AddFocus on resume passes
            // back the player's move speed and allowed area.
            BGTouchMove.RemoveFocus(BGCenter.CurrentHero.gameObject);
            IsPause = !IsPause;
            if(Mod_SE_NormalBt != null)
                ICSoundPlayer.Instance.PlaySound( Mod_SE_NormalBt);
        }
        else
        {
            Time.timeScale = 1;
            BGTouchMove.AddFocus(BGCenter.CurrentHero.gameObject, BGCenter.PLAYER.MoveSpeed, BGCenter.PLAYER.AviableArea);
            ShowPlayGames();
            IsPause = !IsPause;
            if (Mod_SE_NormalBt != null)
                ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }

    }

    /// <summary>
    /// show the pause menu
    /// </summary>
    public void ShowPauseGames()
    {
        // SetUpdate(true) makes DOTween run this scale on unscaled time, so the panel still
        // animates while timeScale is 0.
        PauseIM.DOScale(1, 0.5f).SetUpdate(true);
        PausaeBackOCC.gameObject.SetActive(true);
    }

    /// <summary>
    /// show game menu
    /// </summary>
    public void ShowPlayGames()
    {
        PauseIM.DOScale(0, 0.5f).SetUpdate(true);
        PausaeBackOCC.gameObject.SetActive(false);
        // Resuming also reopens the battle window.
        DTRoot.OPEN(EDTWindowType.EDT_CS_Battle);
    }

    /// <summary>
    /// exit current level
    /// </summary>
    public void Exit()
    {
        
        if (Mod_SE_ReturnBt != null)
            ICSoundPlayer.Instance.PlaySound(Mod_SE_ReturnBt);
        // Time scale is global, so it is restored before leaving; otherwise the next scene would
        // stay frozen.
        Time.timeScale = 1;
        BBase.MY.Save();
        BGCenter.ChangeState(BGState.gsExit);
        BAScense.mInstance.SetIsEnter(false);
        BAScense.Load(BAScense.ScenseType.stMain, null);
        // Quitting a hang-up level marks the challenge as failed and sets the main scene to open
        // on the EDT_MS_Ligeance window.
        if (BGCenter.CENTER.GModeState == GameModeType.gmtHangUpLevel)
        {
            BBase.MY.MyOutLineCtrl.ChallengeUnlockState = OutlineFightMapUnlockState.omsFail;

            BBase.MY.DefaultWindow = EDTWindowType.EDT_MS_Ligeance;
        }
    }

    /// <summary>
    /// show window
    /// </summary>
    public void ShowWindow()
    {
        //Pause the game
        Time.timeScale = 0;
        // Touch movement focus is removed here just as in PauseGame, and CloseWindow restores it.
        BGTouchMove.RemoveFocus(BGCenter.CurrentHero.gameObject);
        if (Mod_SE_NormalBt != null)
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        //show pause games
        ShowPauseGames();
    }

    public void CloseWindow()
    {
        Time.timeScale = 1;
        BGTouchMove.AddFocus(BGCenter.CurrentHero.gameObject, BGCenter.PLAYER.MoveSpeed, BGCenter.PLAYER.AviableArea);
        ShowPlayGames();
        if (Mod_SE_NormalBt != null)
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
    }
}
