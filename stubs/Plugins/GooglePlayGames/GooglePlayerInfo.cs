// Stand-in for the Google Play Games agent's player profile (GooglePlayerInfo).
/// <summary>
/// The signed-in player's profile as the service reports it; every field is text.
/// </summary>
public class GooglePlayerInfo
{
    public string id;
    public string userName;
    public string firstName;
    public string middleName;
    public string lastName;
    public string name;
    public string gender;
    public string email;
    public string locale;
    public string birthday;
    public string link;
    public string country;
    public string state;
    public string city;
    public string profilePicture;
}
