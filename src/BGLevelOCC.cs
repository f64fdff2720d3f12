using UnityEngine;

/// <summary>
/// occlude window on ui layer
/// </summary>
public class BGLevelOCC : MonoBehaviour
{
    /// <summary>
    /// Visibility is just the object's active state.
    /// </summary>
    public void Open()
    {
        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }
}
