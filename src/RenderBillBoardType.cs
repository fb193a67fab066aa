/// <summary>
/// Three billboard modes with fixed integer values, so values that are stored or cast keep their
/// meaning.
/// </summary>
public enum RenderBillBoardType
{
    Normal = 0,
    Horizontal = 1,
    Vertical = 2,
}
