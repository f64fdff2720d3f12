/*
 * Draws a level's star rating in one of two ways. After SetStarCount(int), Update keeps applying
 * count. In Disappear mode, the first count stars are turned on and the rest off at once. In Fill
 * mode, a coroutine reveals them one per second over a copy of the list taken on enable.
 * SetStarCount(bool, bool, bool) instead tints the first three stars white or UnactiveClr and does
 * not start these count updates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BUIMapLevelStar : MonoBehaviour
{
    public enum StarType
    {
        Disappear,
        Fill,
    }
    public StarType type;
    public List<Image> stars;

    /// <summary>
    /// Copy of stars used by Fill mode, filled in OnEnable.
    /// </summary>
    List<Image> fillStars = new List<Image>();
    public Color32 UnactiveClr = new Color32(80, 80, 80, 255);
    public int count;
    /// <summary>
    /// Last count applied. Starting at -1 makes the first update run even for a count of 0.
    /// </summary>
    int countLast = -1;
    /// <summary>
    /// Set by SetStarCount(int); components greyed through the bool overload keep their stars.
    /// </summary>
    bool countSet;

    void OnEnable()
    {
        if (type == StarType.Fill && stars == null)
        {
            return;
        }
        // The list is only filled while empty, so disabling and re-enabling the object does not
        // add the stars twice.
        if (type == StarType.Fill && fillStars.Count == 0)
        {
            fillStars.AddRange(stars);
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Polling runs only after a numeric count has been set, and UpdateStar returns at once
        // unless count has changed.
        if (countSet)
        {
            UpdateStar();
        }
    }

    void Init()
    {
        if (stars.Count < 1)
        {
            return;
        }
        SetStarCount(false, false, false);
    }

    void UpdateStar()
    {
        if (count == countLast)
        {
            return;
        }

        switch (type)
        {
            case StarType.Disappear:
                // For example, with 5 stars and a count of 3, stars 0 to 2 end up active and stars
                // 3 to 4 hidden.
                for (int i = 0; i < stars.Count; i++)
                {
                    if (i < count)
                    {
                        if (!stars[i].gameObject.activeInHierarchy)
                        {
                            stars[i].gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        if (stars[i].gameObject.activeInHierarchy)
                        {
                            stars[i].gameObject.SetActive(false);
                        }
                    }
                }
                break;
            case StarType.Fill:
                // Each change starts a new coroutine, and countLast is updated immediately rather
                // than when the reveal ends.
                StartCoroutine(ShowOne());
                break;
        }

        countLast = count;
    }

    IEnumerator ShowOne()
    {
        if (fillStars == null)
        {
            yield return 0;
        }

        for (int i = 0; i <fillStars.Count; i++)
        {
            GameObject _star = fillStars[i].gameObject;

            // The one-second wait follows only stars that were hidden, so stars that were already
            // visible, or that lie beyond count, pass without delay.
            if (i < count)
            {
                if (!_star.activeInHierarchy)
                {
                    _star.SetActive(true);
                    yield return new WaitForSeconds(1f);
                }
            }
            else
            {
                if (_star.activeInHierarchy)
                {
                    _star.SetActive(false);
                }
            }
        }

    }

    /// <summary>
    /// 设置星数(数字显示，不包括灰星)
    /// </summary>
    /// <param name="_count"></param>
    public void SetStarCount(int _count)
    {
        if (_count < 0)
        {
            return;
        }
        // The new value is picked up by Update on the next frame.
        count = _count;
        countSet = true;
    }

    /// <summary>
    /// 设置星数(图片置灰)
    /// </summary>
    public void SetStarCount(bool _Star1 , bool _Star2 , bool _Star3)
    {
        if (stars == null)
        {
            return;
        }
        // Indexes 0 to 2 directly, so stars needs at least three entries; null entries are
        // skipped.
        if (stars[0] != null)
        {
            if (_Star1)
            {
                stars[0].color = Color.white;
            }
            else
            {
                stars[0].color = UnactiveClr;
            }
        }
        if (stars[1] != null)
        {
            if (_Star2)
            {
                stars[1].color = Color.white;
            }else
            {
                stars[1].color = UnactiveClr;
            }
        }
        if (stars[2] != null)
        {
            if (_Star3)
            {
                stars[2].color = Color.white;
            }
            else
            {
                stars[2].color = UnactiveClr;
            }
        }
    }
}
