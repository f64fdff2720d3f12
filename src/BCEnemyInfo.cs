/*
 * Loads enemy rows into a keyed IFEnemy table through BCInfo.
 */
using UnityEngine;

public class BCEnemyInfo : BCInfo<IFEnemy>
{

}
