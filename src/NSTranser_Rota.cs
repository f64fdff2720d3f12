using UnityEngine;
using DG.Tweening;
public class NSTranser_Rota : NSDoTweenTranser {

    // Use this for initialization
    protected override void Start()
    {
        // Here base setup, meaning reparenting and the end timer, runs before the rotation starts.
        base.Start();
        Quaternion f = Quaternion.Euler(From);
        transform.localRotation = f;
        // To is a set of Euler angles in local space.
        Twer = transform.DOLocalRotate(To, Floater); SetTweenOption();

    }

    // Update is called once per frame
    void Update()
    {

    }
}
