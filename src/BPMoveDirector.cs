/*
 * Tracks an object's recent motion by sampling its position each Update into a list of at most two
 * points. MoveDir is the direction from the older to the newer point, and IsStoping reports
 * whether the last sample found no movement; they fall back to transform.up and true until two
 * points exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class BPMoveDirector : MonoBehaviour {

    protected List<Vector3> _paths = new List<Vector3>();
    protected bool mStill;
    public Vector3 MoveDir {
        get {
            if (_paths.Count > 1) {
                // Samples only advance when the object moves, so after it stops this still gives
                // the direction of its last move.
                if (Vector3.Distance(_paths[_paths.Count - 1], _paths[0]) < 0.003f) {
                    return this.transform.up;
                }
                return (_paths[_paths.Count - 1] - _paths[0]).normalized;
            }
            return this.transform.up;
        }
    }
    public Vector3 LastPoint {
        get {
            if (_paths.Count > 0) {
                return _paths[_paths.Count - 1];
            }
            return this.transform.position;
        }
    }
    public bool IsStoping {
        get {
            if (_paths.Count > 1) {
                // Set by the last Update: it stored no new point because the object had not moved.
                if (mStill) {
                    return true;
                }
                return Vector3.Distance(_paths[1], _paths[0]) < 0.03f;
            }
            return true;
        }
    }
    private void AddMoveNode(Vector3 _new)
    {
        if (_paths.Count > 1) {
            // Moves of 0.003 units or less are not stored, so after the first two samples the kept
            // points are further apart than that.
            mStill = Vector3.Distance(_paths[_paths.Count - 1], _new) <= 0.003f;
            if (!mStill) {
                _paths.Add(_new);
            }
        } else {
            _paths.Add(_new);
        }
        if (_paths.Count > 2) {
            _paths.RemoveAt(0);
        }
    }
    private void Update()
    {
        AddMoveNode(transform.position);
    }
    public BPMoveDirector Reset()
    {
        _paths.Clear();
        mStill = false;
        return this;
    }

    public static BPMoveDirector AddDirector(Transform _owner)
    {
        BPMoveDirector _director = _owner.GetComponent<BPMoveDirector>();
        if (_director == null) {
            _director = _owner.gameObject.AddComponent<BPMoveDirector>();
        }
        return _director;
    }

}
