/// <summary>
/// Collection of IFEventInfo rows that BEventCenter reads by index and Count.
/// </summary>
public class BEventInfo : BCInfo<IFEventInfo>
{
}
