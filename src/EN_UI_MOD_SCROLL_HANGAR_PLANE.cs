// Messages a plane scroll module sends BUIHangarWindow.OnUIModuleCall: moving starts the drag, moved changes the plane.
public enum EN_UI_MOD_SCROLL_HANGAR_PLANE : int
{
    MOVING = (int)UIHangarData.HangarMsgType.hmtPlaneItemDrag,
    MOVED = (int)UIHangarData.HangarMsgType.hmtPlaneItemChanged,
}
