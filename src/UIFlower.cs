/*
 * A loading screen that plays loading music on enable. Every frame it spins four flower objects at
 * different rates and cycles dots after the loading text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFlower : MonoBehaviour {

    [SerializeField]
    private GameObject flower1;
    [SerializeField]
    private GameObject flower2;
    [SerializeField]
    private GameObject flower3;
    [SerializeField]
    private GameObject flower4;
    float tickTime;
    [SerializeField]
    private Text loadingTx;

    void OnEnable()
    {
        ICMusicPlayer.PlayLoading();
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        TickFlower();
        TickLoading();
    }

    private void TickFlower()
    {
        if (flower1 == null&& flower2 == null&& flower3 == null&& flower4 == null)
        {
            return;
        }
        // Spin rates in degrees per second are 10, 25, 100 and 100, given as negative angles about
        // Vector3.back.
        flower1.transform.Rotate(Vector3.back , -10 * Time.deltaTime );
        flower2.transform.Rotate(Vector3.back , -25 * Time.deltaTime );
        flower3.transform.Rotate(Vector3.back , -100 * Time.deltaTime);
        flower4.transform.Rotate(Vector3.back , -100 * Time.deltaTime);
    }

    void TickLoading()
    {
        // tickTime steps: below 0.1 s no dots, up to 0.3 one, up to 0.5 two, up to 1 three.
        if (tickTime < 0.1)
        {
            loadingTx.text = "载入中";
        }
        else if (tickTime < 0.3)
        {

            loadingTx.text = "载入中.";
        }
        else if (tickTime < 0.5)
        {

            loadingTx.text = "载入中..";
        }
        else if (tickTime < 1)
        {

            loadingTx.text = "载入中...";
        }
        else
        {
            // Once tickTime reaches 1 s it is reset and the text is left unchanged for that frame,
            // so the cycle restarts about every second.
            tickTime = 0;
        }
        tickTime += Time.deltaTime;
    }
}
