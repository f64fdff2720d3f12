/*
 * Defeat window that plays the defeat music on Start; its buttons either continue the game or exit
 * the level, closing the window in both cases.
 */
using UnityEngine;
using NL.U3D.UI.WindowFram;

public class DTGameFailed : DeskTop 
    {
        public void Start ()
        {
            ICMusicPlayer.PlayDefeat();
        }

        public void OnTry()
        {
            BGCenter.GameContinue();
            Close(true);
        }

        public void OnBack()
        {
            BGCenter.Exit();
            Close(true);
        }
    }
