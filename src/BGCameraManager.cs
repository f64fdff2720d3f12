/*
 * A singleton that gathers the BGCamera components under it into CameraList and returns them by
 * index. The list is filled lazily by the first GetCamera call that finds it empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class BGCameraManager : MonoBehaviour
{

    public static BGCameraManager Instance;
    public List<BGCamera> CameraList;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    private void InitCameraList()
    {
        if (object.ReferenceEquals(CameraList, null))
        {
            CameraList = new List<BGCamera>();
        }

        if (CameraList.Count > 0)
        {
            foreach (BGCamera _Camera in CameraList) 
            { 
                if (object.ReferenceEquals(_Camera, null))
                {
                    continue;
                }
                Destroy(_Camera.gameObject);
            }
            CameraList.Clear();
        }

        // By default GetComponentsInChildren includes this object and skips inactive objects, so
        // hidden cameras are not collected.
        BGCamera[] _CameraArry = this.GetComponentsInChildren<BGCamera>();
        if (!object.ReferenceEquals(_CameraArry, null))
        {
            CameraList.AddRange(_CameraArry);
        }
    }

    public BGCamera GetCamera(int _Index)
    {
        BGCamera rCamera = null;
        // If no cameras are found the list stays empty, and every call scans the children again.
        if (object.ReferenceEquals(CameraList, null) || CameraList.Count <= 0)
        {
        	InitCameraList();
        }

        // An index outside the list returns null.
        if(0 <= _Index && _Index < CameraList.Count)
        {
            rCamera = CameraList[_Index];
        }
        return rCamera;
    }


}
