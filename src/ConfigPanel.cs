/*
 * Toggles every FoldUnfold child between folding and unfolding. Start collects them and folds them
 * at once, and each later OnConfig call reverses the direction of the one before.
 */
using UnityEngine;

public class ConfigPanel : MonoBehaviour
{
    private FoldUnfold[] bts;

    private bool foldUnfold = true; // true 按钮收

    void Start()
    {
        bts = GetComponentsInChildren<FoldUnfold>();
        OnConfig();
    }

    void Update() { }

    public void OnConfig()
    {
        foreach(FoldUnfold bt in bts)
        {
            if (foldUnfold)
            {
                bt.SetFold();
            }
            else
            {
                bt.SetUnfold();
            }
        }

        foldUnfold = !foldUnfold;
    }
}
