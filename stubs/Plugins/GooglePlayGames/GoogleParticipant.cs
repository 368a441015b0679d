// Stand-in for the Google Play Games agent's multiplayer room member (GoogleParticipant).
/// <summary>
/// A member of a real-time multiplayer room. status is the service's numeric participant status.
/// </summary>
public class GoogleParticipant
{
    public string participantId;
    public string displayName;
    public int status;
    public string iconImageUri;
    public string hiResImageUri;
    public bool isConnected;
}
