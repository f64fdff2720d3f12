/*
 * Animates one row of a score list. Awake collapses the row's layout height and hides its icon and
 * line, and ShowSore stores the score and activates the row. Start then runs RunnerSmoothHeight,
 * which grows the row to LayoutHeigh, waits A seconds, sets the score and waits for the counter to
 * stop. It then pops the icon, plays the line sound and scales the line in over B seconds. Runing
 * is true from ShowSore until the sequence ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

[RequireComponent(typeof(LayoutElement))]
public class DTComSoreItem : MonoBehaviour 
    {
        public GameObject SoreName;
        public BUIRockNum_Text Score;
        public GameObject ICON;
        public GameObject Line;
        public ICSoundEFF SD_LineTo;
        protected LayoutElement mLayout;
        public float LayoutHeigh = 180;
        public float SizeSpeed = 500;
        public float ShowDuration = 0.2f;
        public float Dura;
        protected float mScore;
        public float A = 0.2f;
        public float B = 0.4f;
        public bool Runing;

        void Awake()
        {
            mLayout = GetComponent<LayoutElement>();
            if (mLayout != null)
            {
                mLayout.preferredHeight = 0;
            }
            if (Line != null)
            {
                Line.transform.localScale = Vector3.zero;
            }
            if(ICON!=null)
            {
                ICON.transform.localScale = Vector3.zero;
            }
        }

        void Start()
        {
            // Start runs once and reads mScore here, so ShowSore must set the score before the row
            // first activates; a later ShowSore on a started row doesn't replay the sequence.
            StartCoroutine(RunnerSmoothHeight(mScore));
        }

        public void ShowSore(float _sore)
        {
            Runing = true;
            mScore = _sore;
            this.gameObject.SetActive(true);
        }
        public void AddScore(float _d)
        {
            if (Score != null)
            {
                Score.Num += (int)_d;
            }
        }
        public void SetScore(float _d)
        {
            if (Score != null)
            {
                Score.Num = (int)_d;
            }
        }

        IEnumerator RunnerSmoothHeight(float _score)
        {
            yield return 0;
            float _last =Time.time;
            if (mLayout != null)
            {
                mLayout.preferredHeight = 0;

                while (mLayout.preferredHeight < LayoutHeigh)
                {
                    // Height grows by SizeSpeed per second of elapsed time, so with 500 and a 180
                    // target it takes about 0.36 s; the last step can overshoot and is clamped
                    // below.
                    mLayout.preferredHeight = mLayout.preferredHeight + SizeSpeed * (Time.time - _last);
                    _last = Time.time;
                    yield return 0;
                }
                mLayout.preferredHeight = LayoutHeigh;
            }

            yield return new WaitForSeconds(A);

            if (Score != null)
            {
                Score.Num = (int)_score;
                // Polling Score.Running each frame holds back the icon and line until the number
                // stops rolling.
                while (Score.Running)
                {
                    yield return 1;
                }
            }
            if (ICON != null)
            {
                ICON.transform.DOScale( Vector3.one,0.2f);
            }
            ICSpeaker.SOUND.PlaySound(SD_LineTo);
            if (Line != null)
            {
                Line.transform.DOScale(Vector3.one , B);
            }
            // Runing clears B + 0.1 s after the line tween starts, after that tween has had time
            // to finish.
            yield return new WaitForSeconds(B);
            yield return new WaitForSeconds (0.1f);
            Runing = false;
        }
    }
