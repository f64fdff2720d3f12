/*
 * Fills a board's caption and scrolling text, slides it to world x 0 over 0.3 s, and after
 * ShowingTime collapses its height over 0.5 s before destroying it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BUIComBorad : MonoBehaviour
{
    public Text Caption;
    public BUILoopText Content;
    public float ShowingTime = 8.0f;

    public void ShowBorad(string _title, string _text)
    {
        if (Caption != null)
        {
            Caption.text = _title;
        }
        if (Content != null)
        {
            Content.Text = _text;
        }
    }

    // Use this for initialization
    void Start()
    {
        transform.DOMoveX(0.0f, 0.3f).SetEase(Ease.Linear).OnComplete(() =>
        {

        });
        // ShowBorad is called right after instantiation, before this Start runs, so the text is
        // already set when the timer starts.
        Invoke("Dead", ShowingTime);
    }

    private void Dead()
    {
        transform.DOScale(new Vector3(1.0f, 0.0f, 1.0f), 0.5f).OnComplete(() =>
        {
            Destroy(this.gameObject);
        });
    }

    // Update is called once per frame
    void Update()
    {
    }
}
