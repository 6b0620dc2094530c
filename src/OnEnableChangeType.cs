/// <summary>
/// How ResizeOnEnable brings an object in each time it is enabled.
/// </summary>
public enum OnEnableChangeType
{
    RESIZE,
    ROTATE,
    STRONG_POP_UP
}
