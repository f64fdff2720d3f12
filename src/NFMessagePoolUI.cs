/*
 * Debug panel for the NFMessagePool on the same GameObject: it shows the queue and pool counts and
 * lets a message be typed in and posted with a button.
 */
using UnityEngine;

public class NFMessagePoolUI : MonoBehaviour
{
    public Vector2 UIPoint;
    private string _ID = string.Empty;
    private string _L = string.Empty;
    private string _H = string.Empty;
    /// <summary>
    /// Defaults to the same value as NControl.IDALL, so IsMeByID checks accept it for every
    /// control.
    /// </summary>
    private string _To = "NC_ALL";
    private string _D = string.Empty;
    protected NFMessagePool Pool;
    void Awake()
    {
        // Without a pool on this GameObject the panel draws nothing.
        Pool = transform.GetComponent<NFMessagePool>();
    }

    void OnGUI()
    {
        if (Pool == null) return;
        // A fixed 400 by 110 area placed at UIPoint.
        GUILayout.BeginArea(new Rect(UIPoint.x, UIPoint.y, 400, 110));
        {
            GUILayout.BeginHorizontal();
            {
                GUILayout.Label(string.Format("QueueCount:{0} ;PoolCount:{1}", Pool.QueueCount, Pool.PoolCount));
            }
            GUILayout.EndHorizontal();
            GUILayout.BeginHorizontal();
            {
                GUILayout.Label("ID:");
                _ID = GUILayout.TextField(_ID, GUILayout.MinWidth(50));
                GUILayout.Label(" _To:");
                _To = GUILayout.TextField(_To, GUILayout.MinWidth(80));
                GUILayout.Label(" L:");
                _L = GUILayout.TextField(_L, GUILayout.MinWidth(50));

                GUILayout.Label(" H:");
                _H = GUILayout.TextField(_H, GUILayout.MinWidth(50));

            }
            GUILayout.EndHorizontal();
            GUILayout.BeginHorizontal();
            {
                GUILayout.Label("Data:");
                _D = GUILayout.TextField(_D, GUILayout.MinWidth(150));
            }
            GUILayout.EndHorizontal();

            // The fields are reparsed on every GUI pass; text that is not a whole number becomes 0
            // because TryParse sets its output to 0 on failure.
            int _i = 0;
            int.TryParse(_ID, out _i);
            int _h = 0;
            int.TryParse(_H, out _h);
            int _l = 0;
            int.TryParse(_L, out _l);

            GUILayout.BeginHorizontal();
            {
                if (GUILayout.Button("MessagePool Add"))
                {
                    // The sender is empty and the data field goes as the raw string.
                    Pool.Add(_i, string.Empty, _To, _l, _h, _D);
                }
            }
            GUILayout.EndHorizontal();
        }
        GUILayout.EndArea();
    }
}
