/*
 * Shows a warning screen for ShowGameWarningTime seconds, then activates UIMain and deactivates
 * its own object; two coroutines also fade the found text in and out in 0.1-second steps, the
 * fade-out ending in the same UIMain swap.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BABulletin : MonoBehaviour {
    //公告UI
    public GameObject UIMain;
    private Text mBulletinText;
    private bool ShowComplete = false;
    public float TextShadeSpeed = 1.0f;
    public float InitSDKTime = 3.0f;
    //警示多长时间图片"警告！请佩戴电源插口"
    public float ShowGameWarningTime =3f;


	// Use this for initialization
	void Start () 
    {
        if (UIMain != null)
        {
     
            // Searches this object and its children; the text then starts fully opaque white.
            mBulletinText = GetComponentInChildren<Text>();
            if (mBulletinText != null)
            {
                mBulletinText.color = new Color(1,1,1, 1);
            }
            StartCoroutine(StartGame());
        }
	}

    

    IEnumerator ShowBulletinText()
    {
        while (!ShowComplete)
        {
                if(mBulletinText.color.a >= 1.0f)
                {
                    ShowComplete = true;
                }
                    // Each step adds TextShadeSpeed times the frame's deltaTime, not the
                    // 0.1-second wait: at speed 1 and 60 fps alpha rises about 0.017 per step, so
                    // a full fade takes about six seconds.
                    mBulletinText.color = new Color(1, 1, 1, mBulletinText.color.a + TextShadeSpeed * Time.deltaTime);

            yield return new WaitForSeconds(0.1f);

        }

        StartCoroutine(HideBulletinText());
    }

    IEnumerator HideBulletinText()
    {

        while (ShowComplete)
        {
            if (mBulletinText.color.a <= 0)
            {
                UIMain.SetActive(true);
                ShowComplete = false;

            }
            mBulletinText.color = new Color(1, 1, 1, mBulletinText.color.a - TextShadeSpeed * Time.deltaTime);
            yield return new WaitForSeconds(0.1f);

        }
        gameObject.SetActive(false);
    }



    IEnumerator StartGame()
    {
        yield return new WaitForSeconds(ShowGameWarningTime);
        UIMain.SetActive(true);
        gameObject.SetActive(false);

    }
}
