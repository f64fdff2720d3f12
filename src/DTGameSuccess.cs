/*
 * Victory window that plays the victory music on Start and closes itself after ShowDuration
 * seconds of scaled time.
 */
using UnityEngine;
using System.Collections;
using NL.U3D.UI.WindowFram;

public class DTGameSuccess : DeskTop 
    {
        public float ShowDuration = 0.4f;
        private void Start()
    {
        ICMusicPlayer.PlayVictory();
        StartCoroutine(Runer());
    }

        IEnumerator Runer()
        {
            yield return new WaitForSeconds(ShowDuration);
            Close(true);
        }
    }
