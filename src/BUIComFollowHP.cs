/*
 * Drives an HP percentage label and heart icon that float beside the player's hero. OnEnable pops
 * the widget in from zero scale, and Start subscribes SetPerFill to the hero's HP-change callback.
 * Update eases the widget toward an offset from the hero that depends on whether the screen is
 * pressed. SetPerFill flashes the text when HP drops, picks a white or red tint around 25%, and
 * writes a rounded percentage.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class BUIComFollowHP : MonoBehaviour
{
    public Text hpPerTx;
    public Image heart;
    /// <summary>
    /// Makes Update seed heroHpPerLast from the hero's HPPercent once, so a later SetPerFill can
    /// tell whether HP dropped.
    /// </summary>
    bool isInited = false;
    Vector3 targetPos;

    Color32 color_Bg = new Color32(150, 150, 150, 255);
    Color32 color_Show = Color.white;
    Color32 color_Hide = new Color(1, 1, 1, 0);
    float heroHpPerLast;
    /// <summary>
    /// Starts true, so the widget sits at the pressed offset until LoosenScreen is called.
    /// </summary>
    bool isPress = true;

    void Awake()
    {
    }
	void OnEnable ()
    {
        transform.localScale = Vector3.zero;
        transform.DOScale(new Vector3(1,1, 1), 0.4f);
	}
    void Start()
    {
        BMyFighter FIGHTER = BBase.MY.NowMyRole.NowFighter;
        if (FIGHTER != null)
        {
            var Hero = FIGHTER.Hero;
            if (Hero != null)
            {
                Hero.CALLBACK_onChangeHP += new System.Action<float>(SetPerFill);
            }
        }
    }
	// Update is called once per frame
	void Update ()
    {
        // Checks NowFighter for null, as Start does.
        if (BBase.MY.NowMyRole.NowFighter != null && BBase.MY.NowMyRole.NowFighter.Hero != null)
        {
            var heroCom = BBase.MY.NowMyRole.NowFighter.Hero;
            if (!isInited)
            {
                targetPos = heroCom.transform.position + new Vector3(1.8f, -0.1f, 0);
                heroHpPerLast = heroCom.HPPercent;
                isInited = true;
            }
            var heroPos = heroCom.transform.position;
            if (!isPress)
            {
                targetPos = heroPos + new Vector3(0, 0.8f, 0);
            }
            else
            {
                targetPos = heroPos + new Vector3(0.7f, 0.6f, 0);
            }

            // The Lerp factor 50 * deltaTime closes about 83% of the gap per frame at 60 fps. Once
            // deltaTime exceeds 0.02 s the factor passes 1 and Lerp clamps it, so the widget lands
            // on the target.
            transform.position = Vector3.Lerp(transform.position, targetPos, 50 * Time.deltaTime);
            if (Vector3.Distance(transform.position, targetPos) < 0.01f)
            {
                transform.position = targetPos;
            }
            // Zeroing local z keeps the widget on its parent's plane while it follows a hero whose
            // world z may differ.
            var pos = transform.localPosition;
            transform.localPosition = new Vector3(pos.x, pos.y, 0);
        }
	}

    /// <summary>
    /// Only switches the follow offset used by Update; it returns this so calls can be chained.
    /// </summary>
    public BUIComFollowHP PressScreen(float _durTime)
    {
        isPress = true;
        return this;
    }
    public BUIComFollowHP LoosenScreen(float _durTime)
    {
        isPress = false;
        return this;
    }

    public void SetPerFill(float _hpPer)
    {
        // Only a drop starts the flash: red and white twice at 0.1 s each, 0.4 s in all, then
        // HideHP fades over 0.2 s to the color_Hide chosen below, because those colours are set
        // before the chain finishes.
        if (heroHpPerLast > _hpPer)
        {
            hpPerTx.DOColor(Color.red, 0.1f).OnComplete(() => {
                hpPerTx.DOColor(Color.white, 0.1f).OnComplete(() =>
                {
                    hpPerTx.DOColor(Color.red, 0.1f).OnComplete(() =>
                    {
                        hpPerTx.DOColor(Color.white, 0.1f).OnComplete(() =>
                        {
                            HideHP(0.2f);
                        });
                    });
                });
            });
            heart.DOColor(Color.white, 0.4f);
        }

        // An HP of exactly 0.25 matches neither branch, so the previous colours stay. Both colours
        // are opaque in either branch, so HideHP tints the text rather than making it invisible.
        if (0.25f < _hpPer)
        {
            color_Show = Color.white;
            color_Hide = Color.white;
        }
        else if (_hpPer < 0.25f)
        {
            color_Show = Color.red;
            color_Hide = Color.red;
        }
        ShowHpText(_hpPer);
        heroHpPerLast = _hpPer;
    }

    void ShowHP(float _durTime)
    {
        hpPerTx.DOColor(color_Show, _durTime);
        heart.DOColor(Color.white, _durTime);
    }
    void HideHP(float _durTime)
    {
        hpPerTx.DOColor(color_Hide, _durTime);
        heart.DOColor(color_Hide, _durTime);
    }

    void ShowHpText(float _hpPer)
    {
        float num = 0;
        // Keeps the label off 100% and 0% while HP lies strictly between them. For example, 0.995
        // shows 99 and 0.004 shows 1, while 0.456 becomes 45.6 and prints as 46.
        if (0.99f<_hpPer&&_hpPer<1)
        {
            num = 99;
        }
        else if(0f<_hpPer&&_hpPer<0.01f)
        {
            num = 1;
        }
        else
        {
            num = 100 * _hpPer;
        }
        hpPerTx.text = num.ToString("0") + "%";
    }
}
