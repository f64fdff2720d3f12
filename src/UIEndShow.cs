/*
 * Shows the end-of-level victory or failure panel by activating it and scaling it up over half a
 * second with DOTween; Onclick scales both panels back to zero. Awake stores a static reference.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIEndShow : MonoBehaviour {
    public GameObject victoryShow;
    public GameObject failShow;
    public GameObject StarShow;
    public static UIEndShow instence;
    public GameObject SFF;
    public Text Star;

    public void Awake()
    {
        instence = this;
    }
    // Use this for initialization
    void Start () {
       
	
	}
    public void victory()
    {
        victoryShow.SetActive(true);
        victoryShow.transform.DOScale(new Vector3(7.372878f, 4.6f, 4.6f), 0.5f);

    }
    public void fail()
    {
        failShow.SetActive(true);
        failShow.transform.DOScale(new Vector3(7.372878f, 4.6f, 4.6f),0.5f);
    }
    public void resets()
    {
        // The panels stay active after shrinking to zero; only rest deactivates them.
        victoryShow.transform.DOScale(0, 0.5f);
        failShow.transform.DOScale(0, 0.5f);
    }
    private void rest()
    {
        victoryShow.SetActive(false);
        failShow.SetActive(false);
        
    }
    // Update is called once per frame
    void Update () {
		
	}
    public void Onclick()
    {
        resets();
    }
}
