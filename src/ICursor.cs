/// <summary>
/// Contract for switching between the default cursor and the hover cursor.
/// </summary>
public interface ICursor
{
    void SetDefaultCursor();
    void SetHoverCursor();
}
