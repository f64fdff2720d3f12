/// <summary>
/// Enemy info table that BCUnitDict reads in gmtUnlimitLevel mode.
/// </summary>
public class BCUnlimitEnemyInfo : BCInfo<IFEnemy>
{
}
