using UnityEngine;

/// <summary>
/// occlue manager
/// occle window at wait and Prepare
/// </summary>
public class BGOCC : MonoBehaviour
{
    public BGLevelOCC Prepare;

    public static BGOCC OCC;

    void Awake()
    {
        // The last instance to wake becomes the static access point.
        OCC = this;
        if(Prepare != null)
        {
            Prepare.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Prepare open
    /// </summary>
    public static void PrepareOpen()
    {
        // The static calls do nothing if no manager or overlay exists.
        if(OCC != null && OCC.Prepare != null)
        {
            OCC.Prepare.Open();
        }
    }

    /// <summary>
    /// Prepare close
    /// </summary>
    public static void PrepareClose()
    {
        if (OCC != null && OCC.Prepare != null)
        {
            OCC.Prepare.Close();
        }
    }
}
