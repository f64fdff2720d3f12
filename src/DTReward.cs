/*
 * Reward panel that slides from From to To over Duration when it starts. OnReturn slides it to End
 * in half that time, plays a sound, loads the main scene and opens the map window.
 */
using UnityEngine;
using System.Collections;
using NL.U3D.UI.WindowFram;
using DG.Tweening;
using UnityEngine.UI;

public class DTReward : DeskTop 
    {
        public Vector3 From;
        public Vector3 To;
        public Vector3 End;
        
        [Header("音效：")]
        public ICSoundEFF Mod_SE_Normal;
        public ICSoundEFF Mod_SE_Return;

        public BUIItemSimple[] LevelDrops;
        public BUIItemSimple[] StarDrops;
        public float Duration = 0.3f;
        public float DuraFor = 0.2f;
        public Ease ease = Ease.Linear;
        void Awake ()
        {
            // Placing the panel at From in Awake makes the slide in Start begin there.
            this.gameObject.transform.localPosition = From;
        }
    void Start()
    {
        StartCoroutine(ItemShower());
    }
    IEnumerator ItemShower()
    {
        this.gameObject.transform.DOLocalMove(To, Duration).SetEase(ease);
        yield return new WaitForSeconds(Duration);
    }
    // Update is called once per frame
    void Update ()
    {
	
	}

    public void OnReturn()
    {
        // The exit slide is started and not awaited, so the scene load and map window request
        // follow immediately.
        this.gameObject.transform.DOLocalMove(End, 0.5f * Duration).SetEase(ease);
        if (Mod_SE_Normal != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Normal);
        }
        BAScense.Load(BAScense.ScenseType.stMain, null);
        DTRoot.OPEN(EDTWindowType.EDT_MS_Map);
    }
}
