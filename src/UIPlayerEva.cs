/*
 * A player's result panel. On enable it resets its score-scroll state, hides the crown and clears
 * the score text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayerEva : MonoBehaviour
{
    public BALoaderToCombat loader;
    public Image PlayerIcon;
    public Text PlayerName;
    public Image crown;
    public BUIComFillImage imageFill;
    public Text scoreTx;
    public int score;
    public bool isKing;

    int scrollScore;
    float unit;

    void OnEnable()
    {
        scrollScore = 0;
        // Because scrollScore was just reset, unit is 0 for any nonzero score. The 1f factor makes
        // this float division, so a score of 0 gives NaN instead of throwing.
        unit = 1f * scrollScore / score;
        if (crown != null)
        {
            crown.gameObject.SetActive(false);
        }
        if (scoreTx != null)
        {
            scoreTx.text = string.Empty;
        }
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame

    void Update()
    {

    }

}
