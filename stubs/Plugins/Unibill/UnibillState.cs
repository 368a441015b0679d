// Stand-in for Unibill's biller start-up outcome (UnibillState).
/// <summary>
/// How Unibiller.Initialise went: SUCCESS with the inventory read, CRITICAL_ERROR when it could
/// not be read (no products then).
/// </summary>
public enum UnibillState
{
    SUCCESS,
    CRITICAL_ERROR
}
