/*
 * Measures the average frame rate over windows of just over two seconds and keeps re-applying
 * Limited as the target frame rate.
 */
using UnityEngine;

public class BAFPS : MonoBehaviour
{

    private float _lastTime = 0;        //上一次计算时间
    private float _lastFrames = 0;              //上一时间总帧数
    public float FPS;                             //计算结果
    public int Limited = 9999;

    // Use this for initialization
    void Awake()
    {
        _lastTime = Time.time;
        Application.targetFrameRate = Limited;
    }

    void FixedUpdate()
    {
        float xCur = Time.time - _lastTime;
        float nCur = Time.frameCount;

        //此处可以更改计算FPS的间隔时间,默认为2秒进行一下计算
        if (xCur > 2f)
        {
            Application.targetFrameRate = Limited;
            // Frames counted since the last window divided by seconds elapsed: 130 frames over
            // 2.02 seconds gives about 64.4.
            FPS = (nCur - _lastFrames) / xCur;
            _lastTime = Time.time;
            _lastFrames = nCur;
        }
    }
}
