/// <summary>
/// How a load of the saved data ended.
/// </summary>
public enum LoadMessages
{
    SUCCESS,
    ERROR
}
