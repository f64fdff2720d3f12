/*
 * Eases the local position toward foldPos or unfoldPos each frame. SetFold and SetUnfold each
 * start one movement and cancel the other, so at most one runs at a time. A movement snaps to its
 * target and stops once it is within 0.01 units.
 */
using UnityEngine;

public class FoldUnfold : MonoBehaviour
{
    public Vector3 foldPos;
    public Vector3 unfoldPos;
    public float lerpRate;

    private bool isFold = false;
    private bool isUnfold = false;

    void Update()
    {
        Fold();
        Unfold();
    }

    void Fold()
    {
        if (isFold == false)
            return;

        // A lerp by lerpRate * deltaTime from the current position slows as the gap closes. For
        // example, lerpRate 5 at 60 fps covers about 8% of the remaining gap each frame.
        transform.localPosition = Vector3.Lerp(transform.localPosition, this.foldPos, lerpRate * Time.deltaTime);
        if (Vector3.Distance(this.transform.localPosition, foldPos) < 0.01f)
        {
            this.transform.localPosition = foldPos;
            isFold = false;
        }
    }

    void Unfold()
    {
        if (isUnfold == false)
            return;

        transform.localPosition = Vector3.Lerp(transform.localPosition, this.unfoldPos, lerpRate * Time.deltaTime);
        if (Vector3.Distance(this.transform.localPosition, unfoldPos) < 0.01f)
        {
            this.transform.localPosition = unfoldPos;
            isUnfold = false;
        }
    }

    public void SetFold()
    {
        if (isUnfold == true)
        {
            isUnfold = false;
        }

        isFold = true;
    }

    public void SetUnfold()
    {
        if (isFold == true)
        {
            isFold = false;
        }

        isUnfold = true;
    }
}
