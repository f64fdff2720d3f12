using UnityEngine;

public class BUICoinShow : MonoBehaviour {
    public BUIRockNum_Text RockNum;

    // Use this for initialization
    void Start () {
        RockNum = GetComponent<BUIRockNum_Text>();
    }

    // Update is called once per frame
    void Update () {
        
    }


    /// <summary>
    /// Polls the count of item 100 every physics step; the counter animates only when the value
    /// changes.
    /// </summary>
    private void FixedUpdate()
    {
        if (BBase.MY != null)
        {
            RockNum.Num =BBase.MY.GetItemCount(100);
          
        }
    }
}
