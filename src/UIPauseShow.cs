/*
 * Pause overlay. APause slows time to 0.2 and scales three images and a button up around the hero
 * while darkening a backdrop; Astart restores normal time and reverses all of it. Every tween uses
 * SetUpdate(true), so it runs on unscaled time regardless of timeScale. Both call kill first so a
 * running open or close tween cannot fight the new one.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIPauseShow : MonoBehaviour
{
    public GameObject PauseUI;
    public GameObject PlayerUI;

    public Transform imgOne;
    public Transform imgTwo;
    public Transform imgTree;
    public Image imgPuase;
    public Transform imgPuaseButt;
    public static UIPauseShow instence;
    public BUIComFollowHP playerHp;
    public bool PauseUIActive = true;
    public bool PlayerUIActive = true;

    public float Speed =0.5f;

    public void Awake()
    {
        instence = this;
    }
// Use this for initialization
void Start()
    {

    }

    // Update is called once per frame
    public void Update()
    {

    }
    public void PauseShow()
    {
        
        

    }
    public void PlayerShow()
    {
        // Shows or hides PlayerUI according to PlayerUIActive.
        PlayerUI.SetActive(PlayerUIActive);
    }

    /// <summary>
    /// 开启暂停式UI
    /// </summary>
    public void APause()
    {

        // Time is slowed to 0.2, not stopped.
        Time.timeScale = 0.2f;
        kill();
        imgOne.DOScale(1f, Speed).SetUpdate(true);
        imgTwo.DOScale(1f, Speed).SetUpdate(true);
        imgTree.DOScale(1f, Speed).SetUpdate(true);
        imgPuaseButt.DOScale(1f,Speed).SetUpdate(true);
        // The backdrop fades to dark grey at alpha 125 of 255.
        imgPuase.DOColor(new Color32(39, 39, 39, 125), Speed).SetUpdate(true);

        // The hero is reached through a chain of references; a null link anywhere here throws.
        var a = BBase.MY.NowMyRole.NowFighter.Hero;
        playerHp.LoosenScreen(1f);
        // Positions follow the hero's height: the side images sit 1.5 above it and the middle one
        // 3.5 above, so a hero at y 1 puts them at 2.5 and 4.5.
        imgOne.position = new Vector3(2f, a.transform.position.y+1.5f, 1f);
        imgTwo.position = new Vector3(-2f, a.transform.position.y + 1.5f, 1f);
        imgTree.position = new Vector3(0f, a.transform.position.y +3.5f, 1f);
        // From hero y 2 upward the images are pinned at 4.38 and 5.38 and stop following the hero
        // up.
        if (BBase.MY.NowMyRole.NowFighter.Hero.transform.position.y>= 2f)
        {

            imgOne.position = new Vector3(imgOne.position.x, 4.38f, 1f);
            imgTwo.position = new Vector3(imgTwo.position.x, 4.38f, 1f);
            imgTree.position = new Vector3(imgTree.position.x, 5.38f, 1f);
        }


    }
    /// <summary>
    /// 回复正常式UI
    /// </summary>
    public void Astart()
    {
        Time.timeScale = 1;
        kill();
        imgOne.DOScale(0, Speed).SetUpdate(true);
        imgTwo.DOScale(0, Speed).SetUpdate(true);
        imgTree.DOScale(0, Speed).SetUpdate(true);
        imgPuaseButt.DOScale(0, Speed).SetUpdate(true);
        // Alpha 0 fades the backdrop out completely.
        imgPuase.DOColor(new Color32(39, 39, 39,0),Speed).SetUpdate(true);
    }
    public void kill()
    {
        imgOne.DOKill();
        imgTwo.DOKill();
        imgTree.DOKill();
        imgPuase.DOKill();
        imgPuaseButt.DOKill();
    }
}
