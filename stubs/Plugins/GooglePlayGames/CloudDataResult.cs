// Stand-in for the Google Play Games agent's cloud save answer (CloudDataResult).
/// <summary>
/// The outcome of saving or loading one cloud state slot. With no conflict, serverData is empty
/// and localData holds the slot's data.
/// </summary>
public class CloudDataResult
{
    public int stateKey;
    public bool hasConflict;
    public byte[] localData = new byte[0];
    public byte[] serverData = new byte[0];
    public string resolvedVersion;
}
