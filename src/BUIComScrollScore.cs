/*
 * Counts a displayed score up toward a target. AddScore and SetScore add to scorePool. The
 * ScrollScore coroutine, started by the first positive AddScore, moves points from the pool into
 * curScore in steps sized by how much is pending. Each pass updates the zero-padded label and
 * reports curScore to ScoreGrade. OnEnable pops the widget in and restarts the coroutine once it
 * has been started before.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class BUIComScrollScore : MonoBehaviour
{
    public Text score;
    public int curScore = 0;
    public int scorePool;
    public ICSoundEFF SE_Score;
    bool isInit;
    Coroutine coroutine;
    void Awake()
    {
        isInit = false;
    }
	// Use this for initialization
	void OnEnable () {
        transform.localScale = Vector3.zero;
        transform.DOScale(new Vector3(1, 1, 1), 0.4f);
        if (isInit)
        {
            // A disabled component keeps its coroutine running, so the old one is stopped first.
            if (coroutine != null)
                StopCoroutine(coroutine);
            coroutine = StartCoroutine(ScrollScore());
        }
	}
    void Start()
    {
        
    }
    void Update()
    {
    }
    IEnumerator ScrollScore ()
    {
        while (true)
        {
            // The step shrinks as the pool drains: 9 above 1000 pending, 6 above 500, 3 above 100,
            // then 1. With 1200 pending, 23 steps of 9 leave 993 before the 6-point tier starts.
            if (scorePool > 1000)
            {
                scorePool -= 9;
                curScore += 9;
                score.text = GetScoreText(curScore);
                yield return new WaitForSeconds(0.001f);
            }
            else if (scorePool > 500)
            {
                scorePool -= 6;
                curScore += 6;
                score.text = GetScoreText(curScore);
                yield return new WaitForSeconds(0.003f);
            }
            else if(scorePool > 100)
            {
                scorePool -= 3;
                curScore += 3;
                score.text = GetScoreText(curScore);
                yield return new WaitForSeconds(0.01f);
            }
            else if (scorePool > 0)
            {
                scorePool--;
                curScore ++;
                score.text = GetScoreText(curScore);
                yield return new WaitForSeconds(0.01f);
            }
            else
            {
                yield return new WaitForSeconds(0.03f);
            }
            // Runs on idle passes too, so ScoreGrade receives curScore about every 0.03 s even
            // when nothing is pending.
            ScoreGrade.instance.ScoreGrads(curScore);
        }
    }

    string GetScoreText(int _score)
    {
        string text = string.Empty;
        // Left-pads to nine digits, so 1234 becomes 000001234; a score with nine or more digits
        // gets no padding.
        var numLack = 9 - _score.ToString().Length;
        for (int i = 0; i < numLack; i++)
        {
            text += "0";
        }
        text += _score.ToString();

        // The tick sound plays on every step, because each label update formats its text here.
        if (SE_Score != null)
        {
            ICSoundPlayer.Instance.PlaySound(SE_Score);
        }
        return text;
    }

    public void AddScore(int _scoreDelta)
    {
        if (_scoreDelta <= 0)
            return;
        // The first AddScore starts the coroutine and OnEnable restarts it after a deactivation
        // stopped it; AddScore must be called while the object is active.
        if (!isInit)
        {
            coroutine=StartCoroutine(ScrollScore());
            isInit = true;
        }

        scorePool += _scoreDelta;
    }

    public void SetScore(int _score)
    {
        // Treats _score as an absolute target and adds only what exceeds shown plus pending; a
        // target at or below that total is ignored. With curScore 100 and pool 50, SetScore(400)
        // adds 250.
        if (_score - (curScore + scorePool) < 0)
            return;
        AddScore(_score - (curScore + scorePool));
    }
}
