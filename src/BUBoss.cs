/*
 * A boss enemy with no behaviour beyond BUEnemy.
 */
using UnityEngine;


public class BUBoss : BUEnemy
{

}
