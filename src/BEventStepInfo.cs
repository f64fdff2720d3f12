/// <summary>
/// Collection of IFEventStepInfo rows read by BEventBehaviorManager; Start only defers to the base.
/// </summary>
public class BEventStepInfo : BCInfo<IFEventStepInfo>
{
    protected override void Start()
    {
        base.Start();
    }
}
