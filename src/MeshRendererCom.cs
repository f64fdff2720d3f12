using UnityEngine;

/// <summary>
/// Applies the sorting layer and order from the inspector to a MeshRenderer once, in Awake.
/// </summary>
public class MeshRendererCom : MonoBehaviour
{
    private MeshRenderer mr;

    public int orderInLayer;
    public string layerName = "Default";

    void Awake()
    {
        if (mr == null)
        {
            mr = GetComponent<MeshRenderer>();
        }

        if(mr != null)
        {
            mr.sortingLayerName = layerName;
            mr.sortingOrder = orderInLayer;
        }
    }

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
