/*
 * Spawns floating star-score popups over the player's hero. Update retries Init each frame until
 * the current fighter's hero exists, then ShowStarScore is subscribed once to the hero's
 * star-eating callback. On each callback, ShowStarScore finds the UI camera if none is set and
 * projects the hero through Camera.main to screen space. It converts that point into this object's
 * local rect space and clones Mod_StarScore there, shifted by StarScoreOffset, before calling
 * Show. FollowHero uses the same projection to place StarScoreRt.
 */
using UnityEngine;

public class BUIBattleStarScoreFactory : MonoBehaviour
{
    public BUIBattleStarScore StarScore;
    public RectTransform StarScoreRt;
    public BUIBattleStarScore Mod_StarScore;
    public Vector2 StarScoreOffset;
    public Camera UICamera;

    private BUHero mHero;
    /// <summary>
    /// Guards Init so the handler is added only once; without it every frame would add another
    /// handler and each star would spawn more popups.
    /// </summary>
    private bool IsInited;
    private void OnEnable () {
	}

    public float FollowRate = 10;

    // Update is called once per frame
    void Update () {
        if(!IsInited)
        {
            Init();
        }
    }

    /// <summary>
    /// Needs BBase.MY and its NowMyRole to exist; if there is no fighter or hero yet, IsInited
    /// stays false and Update tries again next frame.
    /// </summary>
    private void Init()
    {
        var FIGHTER = BBase.MY.NowMyRole.NowFighter;
        if (FIGHTER != null)
        {
            mHero = FIGHTER.Hero;
            if(mHero!=null)
            {
                mHero.CALLBACK_onEatStar += new System.Action<Vector3, int>(ShowStarScore);
                IsInited = true;
            }
        }
    }

    /// <summary>
    /// _HeroPosition is not read; the popup is placed from mHero's current transform instead.
    /// </summary>
    public void ShowStarScore(Vector3 _HeroPosition , int _StarScore )
    {
        if (Mod_StarScore==null)
        {
            return;
        }
        // The loop doesn't break, so if several cameras report the gctUI type the last one in
        // Camera.allCameras is kept, and it stays cached in UICamera.
        if (UICamera == null)
        {
            var camera_list = Camera.allCameras;
            foreach (var camera in camera_list)
            {
                if (camera == null)
                    continue;
                var game_cam = camera.GetComponent<BGCamera>();
                if (game_cam != null && game_cam.CurCameraType == EGameCameraType.gctUI)
                {
                    UICamera = game_cam.CurCamera;
                }
            }
        }
        RectTransform parentRT = this.transform as RectTransform;


        // Camera.main renders the hero and UICamera renders the canvas, so the screen point links
        // the two spaces.
        Vector2 webScreenPoint = RectTransformUtility.WorldToScreenPoint(Camera.main, mHero.transform.position);
        Vector2 UIpoint;
        // The boolean result is ignored. UIpoint is local to this object's rect, so this object
        // must be a RectTransform; otherwise parentRT is null.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(parentRT, webScreenPoint , UICamera, out UIpoint);

        BUIBattleStarScore star = Instantiate(Mod_StarScore);
        star.gameObject.SetActive(true);
        // SetParent keeps the world transform by default, so position, rotation and scale are
        // reset afterwards to get plain local values under the parent.
        star.transform.SetParent(parentRT);
        RectTransform starRt = star.transform as RectTransform;
        starRt.anchoredPosition = UIpoint + StarScoreOffset;
        starRt.localRotation = Quaternion.identity;
        starRt.localScale = Vector3.one;

        star.Show(_StarScore);
    }

    private void FollowHero()
    {
        if (UICamera == null)
        {
            var camera_list = Camera.allCameras;
            foreach (var camera in camera_list)
            {
                if (camera == null)
                    continue;
                var game_cam = camera.GetComponent<BGCamera>();
                if (game_cam != null && game_cam.CurCameraType == EGameCameraType.gctUI)
                {
                    UICamera = game_cam.CurCamera;
                }
            }
        }
        RectTransform parentRT = this.transform as RectTransform;


        Vector2 webScreenPoint = RectTransformUtility.WorldToScreenPoint(Camera.main, mHero.transform.position);
        Vector2 UIpoint;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(parentRT, webScreenPoint, UICamera, out UIpoint);


        StarScoreRt.anchoredPosition = UIpoint + StarScoreOffset;
    }
}
