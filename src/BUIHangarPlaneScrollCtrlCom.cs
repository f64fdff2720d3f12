// Operations of the hangar's looping plane strip; lopSelect reaches BUIHangarWindow as hmtPlaneItemChanged.
public static class BUIHangarPlaneScrollCtrlCom
{
    public enum LoopOP : int
    {
        lopSelect = (int)UIHangarData.HangarMsgType.hmtPlaneItemChanged,
    }
}
