/*
 * Loads enemy rows into a second keyed IFEnemy table through BCInfo.
 */
using UnityEngine;

public class BCKillingEnemyInfo : BCInfo<IFEnemy>
{

}
