// Drag direction as UIRotatedMap.direction holds it: -1 when the pointer moves left, 1 when it moves right.
public enum MySign : int
{
    Left = -1,
    Right = 1,
}
