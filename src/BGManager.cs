/*
 * Scrolls child background tokens downward in an endless loop and runs a random spawn timer for
 * side elements. Start lays the tokens one height apart in a queue ordered bottom to top. Update
 * moves them, wraps the lowest one to the top, then checks the timer.
 */
using System.Collections.Generic;
using UnityEngine;

public class BGManager : MonoBehaviour
{
    public Sprite[] images;
    public float height = 4;
    public float speed = 1;
    public float elementXRange;
    public float elementZ;
    public Vector2 deltaTimeRange = Vector2.zero;
    private int cursor = 0;
    private Vector3 lB;
    private Vector3 rT;
    private float camSize;
    private float camWidth;
    private float camHeight;
    private float startTime;
    private float elementDeltaTime;
    LinkedList<BGToken> tokenQueue = new LinkedList<BGToken>();
    List<float> elementYList = new List<float>();

    void Start()
    {
        float _height = Camera.main.orthographicSize;
        BGToken[] tmp = this.GetComponentsInChildren<BGToken>();


        for (int i = 0, imax = tmp.Length; i < imax; i++)
        {
            int k = (int)Mathf.Repeat(i, images.Length);
            tmp[i].SetImage(images[k]);
            // Local y is height*(i-1): with height 4, the tokens sit at -4, 0, 4, 8.
            tmp[i].transform.localPosition = Vector3.down * height + Vector3.up * height * i;
            tokenQueue.AddLast(tmp[i]);
        }
        CalculateCameraArea();
        CheckY();
    }

    void Update()
    {

        foreach (var token in tokenQueue)
        {
            token.transform.Translate(Vector3.down * speed * Time.deltaTime);
        }

        // At -2*height (-8 for height 4), the lowest token jumps to one height above the highest,
        // so the strip never gaps. This needs a non-empty queue.
        if (tokenQueue.First.Value.transform.localPosition.y <= -2 * height)
        {
            var t = tokenQueue.First;
            tokenQueue.RemoveFirst();
            t.Value.transform.localPosition = tokenQueue.Last.Value.transform.localPosition + Vector3.up * height;
            tokenQueue.AddLast(t);
        }

        CheckArea();
    }
    void CalculateCameraArea()
    {
        Camera cam = Camera.main;
        camSize = Camera.main.orthographicSize;
        // Ortho size 5 on 1920x1080 gives height 10 and width about 17.78, so rT is about (8.89,
        // 5).
        camWidth = camSize * 2 * cam.pixelWidth / cam.pixelHeight;
        camHeight = camSize * 2;
        lB = new Vector3(-camWidth / 2, -camHeight / 2, 0);
        rT = new Vector3(camWidth / 2, camHeight / 2, 0);
    }

    void CheckY()
    {

    }

    void CheckArea()
    {
        // Both timer fields start at 0, so the first element is due on the first frame.
        if (Time.time - startTime >= elementDeltaTime)
        {
            CreateElement();
            elementDeltaTime = Random.Range(deltaTimeRange.x, deltaTimeRange.y);
            startTime = Time.time;

        }
    }

    void CreateElement()
    {
        int k = 1;
        // The int overload excludes 2, so this is a fair choice of side.
        if (Random.Range(0, 2) > 0)
        {
            k = 1;//右
        }
        else
        {
            k = -1;//左
        }
        
        float x = Random.Range(elementXRange, rT.x) * k;
        
    }

}
