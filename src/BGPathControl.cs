/*
 * Publishes the most recently awakened instance statically and holds a list of mover prefabs.
 */
using System.Collections.Generic;
using UnityEngine;

public class BGPathControl : MonoBehaviour {
    public static BGPathControl Instanse;
    public List<UnitMover> moverPrefab = new List<UnitMover>();
    public void Awake()
    {
        Instanse = this;
    }
}
