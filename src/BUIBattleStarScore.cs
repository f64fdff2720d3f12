/*
 * Plays a one-shot floating score popup. Show resets the image and number scales, puts MoveCom
 * back at the origin, activates the object, writes the number and restarts ShowRuner. ShowRuner
 * snaps both graphics to full opacity and waits a frame. It then lifts MoveCom by MoveYOffset
 * while fading both graphics to zero over AnimTime, and after HideTime shrinks them to zero and
 * destroys the GameObject, so each instance ends after one run.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
    
public class BUIBattleStarScore : MonoBehaviour 
    {
        public UnityEngine.UI.Image IMG;
        public UnityEngine.UI.Text UIComboNum;
        public UnityEngine.RectTransform MoveCom;
        public float AnimTime = 0.2f;
        public float HideTime = 0.5f;
        public float ImageSize = 1;
        public float NumSize = 1;
        public float MoveYOffset = 10;
        public DG.Tweening.Ease NumScaleEase = Ease.InQuad;

        /// <summary>
        /// Call after the popup is parented and placed. MoveCom must be assigned because its
        /// anchored position is reset directly, while IMG and UIComboNum may be left empty.
        /// </summary>
        public void Show(int Num)
        {
            if (IMG != null)
            {
                IMG.transform.localScale = Vector3.one * ImageSize;
            }
            if (UIComboNum != null)
            {
                UIComboNum.transform.localScale = Vector3.one * NumSize;
            }

            MoveCom.anchoredPosition = Vector2.zero;
            this.gameObject.SetActive(true);
            this.transform.localRotation = Quaternion.identity; 
            // The label is rewritten only when the number changes; showing 5 on a label that
            // already reads 5 leaves it untouched.
            if(UIComboNum!=null&&UIComboNum.text!=Num.ToString() )
            {
                UIComboNum.text = Num.ToString();
            }

            // Stopping earlier runs keeps a repeated Show from letting an older ShowRuner fade or
            // destroy the popup partway through the new animation.
            base.StopAllCoroutines();
            StartCoroutine(ShowRuner());
        }
        IEnumerator ShowRuner()
        {
            if (IMG != null)
            {
                // DOKill ends any fade still running on the graphic so it can't override the
                // instant fade to full opacity. SetUpdate(true) runs the tween on unscaled time,
                // so it plays even while Time.timeScale is 0.
                IMG.DOKill();
                IMG.DOFade(1, 0).SetUpdate(true);
            }
            if(UIComboNum!=null)
            {
                UIComboNum.DOKill();
                UIComboNum.DOFade(1, 0).SetUpdate(true);
            }
            // Waits one frame before starting the rise and fade.
            yield return 1;
            if (MoveCom != null)
            {
                // The target is anchoredPosition.y plus MoveYOffset, which after Show's reset is
                // just MoveYOffset (10 by default), applied as a local Y over AnimTime; this tween
                // is not set to unscaled time, unlike the fades.
                MoveCom.DOLocalMoveY(MoveCom.anchoredPosition.y + MoveYOffset, AnimTime).SetEase(NumScaleEase);
            }
            if (IMG != null)
            {
                IMG.DOFade(0, AnimTime).SetUpdate(true);
            }
            if (UIComboNum != null)
            {
                UIComboNum.DOFade(0, AnimTime).SetUpdate(true);
            }
            // WaitForSeconds counts scaled time, so this hide step depends on Time.timeScale even
            // though the fades do not.
            yield return new WaitForSeconds(HideTime);
            if (IMG != null)
            {
                IMG.transform.localScale = Vector3.zero;
            }
            if (UIComboNum != null)
            {
                UIComboNum.transform.localScale = Vector3.zero;
            }
            yield return 1;
            Destroy(this.gameObject);
        }
    }
