// Message a plane strip sends its module when it selects the centred plane; the hangar window takes it as hmtPlaneItemChanged.
public enum EN_UI_ELEMENT_SET_HANGAR_PLANE : int
{
    SELECT = (int)UIHangarData.HangarMsgType.hmtPlaneItemChanged,
}
