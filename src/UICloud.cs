/*
 * Records the RectTransform's starting anchored position in Awake. Move picks a random speed ratio
 * between moveRateMin and moveRateMax and stores it in moveRate.
 */
using UnityEngine;

public class UICloud : MonoBehaviour
{
    public RectTransform rts;
    public float[] tarPosXs;

    private Vector3 oriPos; // 初始位置
    private Vector3 tarPos; // 目标位置

    private float moveRate; // 飘动速度比例
    public float moveRateMin = 0.1f;
    public float moveRateMax = 1f;

    void Awake()
    {
        oriPos = rts.anchoredPosition;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    void Move(float _tarX)
    {
        moveRate = Random.Range(moveRateMin, moveRateMax);
    }
}
