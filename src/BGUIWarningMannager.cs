/*
 * Plays a timed boss warning: two banners slide in over 2 s, then a coroutine blinks the warning
 * text, the banners slide out and every moved transform snaps back to where it stood at Start.
 * WarningPlay also starts the boss battle music, and pressing J runs the same sequence. Start must
 * have run before ResetWarning, since it restores the positions captured there.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class BGUIWarningMannager : MonoBehaviour
{
    public Transform Up;
    public Transform Down;
    public Transform warnings;
    public Transform WarningsPlay;
    public Transform WarnsSmallUp;
    public Transform WarnsSmallDown;

    public static BGUIWarningMannager instance;

    private Vector3 liftDown;
    private Vector3 rightup;
    private Vector3 BGwarning;
    private Vector3 warningfont;
    private Vector3 liftup;
    private Vector3 rightdown;

    private float times;

    public bool Warns;

    public void Awake()
    {
        // Only the first instance registers; later copies keep running but are not reachable
        // through instance.
        if (instance == null)
        {
            instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        liftDown = Up.position;
        rightup = Down.position;
        BGwarning = warnings.position;
        warningfont = WarningsPlay.position;
        liftup = WarnsSmallUp.position;
        rightdown = WarnsSmallDown.position;
    }

    /// <summary>
    /// 警示开始播放
    /// </summary>
    public void WarningPlay()
    {
        Up.DOLocalMoveX(178f, 2f).OnComplete(warningopen);
        Down.DOLocalMoveX(1255f, 2f);
        WarnsSmallUp.DOLocalMoveX(3250f, 5f);
        WarnsSmallDown.DOLocalMoveX(-1620f, 5f);

        ICMusicPlayer.PlayBossBattleMusic();
    }
    /// <summary>
    /// 警示打开
    /// </summary>
    public void warningopen()
    {
        StartCoroutine(Warning());
    }
    /// <summary>
    /// 警示持续打开
    /// </summary>
    /// <returns></returns>
    IEnumerator Warning()
    {
        float cout = 0;
        while (true)
        {
            WarningsPlay.gameObject.SetActive(Warns);
            // times is a field, so each 0.5 s of accumulated frame time flips Warns once, and the
            // text is shown or hidden from Warns at the top of every frame.
            times += Time.deltaTime;
            if (times > 0.5f)
            {
                cout++;
                times = 0;
                Warns = !Warns;

            }
            // cout passes 4 on the fifth flip, so the blinking lasts roughly 2.5 s before the
            // banners leave.
            if (cout > 4)
            {
                Up.DOLocalMoveX(1860f, 1.5f).OnComplete(ResetWarning);
                Down.DOLocalMoveX(-860f, 1.5f);
                WarningsPlay.gameObject.SetActive(false);

                break;
            }
            yield return null;
        }
    }
    /// <summary>
    /// 重置警示
    /// </summary>
    public void ResetWarning()
    {
      Down.DOKill(false);
        Up.position = liftDown;
		Down.position = rightup;
        warnings.position = BGwarning;
        WarningsPlay.position = warningfont;
        WarnsSmallUp.position = liftup;
        WarnsSmallDown.position = rightdown;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.J))
        {
            WarningPlay();
        }
    }
}
