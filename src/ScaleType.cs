/// <summary>
/// The axes along which ScaleObject fits an object to the screen.
/// </summary>
public enum ScaleType
{
    Horizontal,
    Vertical,
    Both
}
