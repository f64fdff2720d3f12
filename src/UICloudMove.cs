/*
 * Moves a cloud along local X toward _Right at a constant, speed-based pace, then jumps it back to
 * nextPos and starts again with a new random speed, repeating for as long as the object exists.
 */
using UnityEngine;
using DG.Tweening;

public class UICloudMove : MonoBehaviour {

    public float _Right;
    public Vector3 nextPos;
    public float speed;


	// Use this for initialization
	void Start () {
        // For example, a speed of 10 becomes a value between 8 and 13 units per second; each later
        // lap draws from the previous speed minus 3 to plus 5.
        speed = Random.Range(speed - 2f, speed + 3f);
        transform.DOLocalMoveX(_Right, speed, false).SetSpeedBased().OnComplete(SetCloudTrans).SetEase(Ease.Linear);
	}

    public void SetCloudTrans()
    {
        transform.localPosition = nextPos;

        speed = Random.Range(speed - 3f, speed + 5f);

        transform.DOLocalMoveX(_Right, speed, false).SetSpeedBased().SetEase(Ease.Linear).OnComplete(SetCloudTrans);
    }
}
