/*
 * Declares interfaces for AI actions and targeting, close buttons, movement, progress display and
 * window ownership. IMovable mixes void calls with IEnumerator members; the IEnumerator members
 * take effect as their caller iterates them, for example through MonoBehaviour.StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public interface IBAIExecuter
{
    void AIAciotn(string _action);
    void AIAciotn_attack(string _apname, float _life, Vector2 _dir);
}

public interface IBAITargeted
{
    Transform GetTarget();
    Transform GetTransform();
}

public interface IButtonClose
{
    UnityEngine.UI.Button BtClose { get; set; }
    void OnClose();
}

public interface IMovable
{
    Transform trans { get; }
    void MoveDirection(Vector3 _direction, float _speed);
    void MovePosition(Vector3 _pos, float _speed, float _angleSpeed);
    void MoveTo(Vector3 _pos, float _speed);
    IEnumerator MoveToPos(Vector3 _pos, float _speed);
    void MoveByRigid(Vector2 _direction, float _speed);
    IEnumerator MoveDistance(float _speed, float _angleSpeed, float _distance);
    IEnumerator SimplePatrol(float _diatance, float _area);
    IEnumerator Patrol(float _distance, float _area);
    IEnumerator Idle(float _distance);
}

public interface IProgress
{
    IEnumerator Shower();
    IEnumerator Closer();
}

public interface IWindowOwnerBy
{
    NIWindow Owner { get; set; }
}
