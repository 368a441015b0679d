/*
 * Builds a hashtable of user profile fields and queues it as a user event. The three NewUser
 * overloads all pass into CreateNewUser, with null for any field they do not take, so only
 * supplied values reach the payload. Each value is stored under the server key that
 * GA_ServerFieldTypes.Fields gives for its field type. If nothing was supplied, the event is
 * dropped with a warning and nothing is queued.
 */
using System.Collections;

/// <summary>
/// GA_User class.
/// </summary>
public class GA_User
{
  /// <summary>
  /// Unknown is the value 0 and adds no gender entry to the payload.
  /// </summary>
  public enum Gender
  {
    Unknown = 0,
    Male = 1,
    Female = 2
  }
	
  public GA_User ()
  {
  }
	
  public void NewUser (Gender gender, int? birth_year, int? friend_count)
  {
    // Every optional string is null here, so only gender, a non-zero birth year and a friend count
    // can reach the payload.
    CreateNewUser(gender, birth_year, friend_count, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
  }
	
  public void NewUser (Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string android_adID)
  {
    // The install attribution and Facebook fields are passed as null, so this overload never sends
    // them.
    CreateNewUser(gender, birth_year, friend_count, ios_id, android_id, platform, device, os, osVersion, sdk, null, null, null, null, null, null, null, android_adID);
  }
	
  public void NewUser (Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string installPublisher, string installSite, string installCampaign, string installAdgroup, string installAd, string installKeyword, string facebookID, string android_adID)
  {
    CreateNewUser(gender, birth_year, friend_count, ios_id, android_id, platform, device, os, osVersion, sdk, installPublisher, installSite, installCampaign, installAdgroup, installAd, installKeyword, facebookID, android_adID);
  }
	
  private void CreateNewUser (Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string installPublisher, string installSite, string installCampaign, string installAdgroup, string installAd, string installKeyword, string facebookID, string android_adID)
  {
    Hashtable data = new Hashtable();  
		
    // Male and female are stored as the chars M and F, not as strings, and Unknown is skipped.
    if(gender == Gender.Male)
      data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'M');
    else if(gender == Gender.Female)
      data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'F');
		
    // A birth year of 0 counts as not given, so NewUser(Gender.Unknown, 0, null) leaves the table
    // empty.
    if(birth_year.HasValue && birth_year.Value != 0)              
      data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Birth_year], birth_year.ToString());
		
    // Unlike birth year, a friend count of 0 is still sent, as the string "0".
    if(friend_count.HasValue)
      data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Friend_Count], friend_count.ToString());
		
    // Only null is skipped here; an empty string is not null and is still added.
    if(ios_id != null)
      data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Ios_id], ios_id);   
    if(android_id != null)
      data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Android_id], android_id);   
    
    if(platform != null)
      data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Platform], platform); 
    if(device != null)
      data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Device], device); 
    if(os != null)
      data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Os], os); 
    if(osVersion != null)
      data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.OsVersion], osVersion); 
    if(sdk != null)
      data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Sdk], sdk);   
		
    if(installPublisher != null)
      data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallPublisher], installPublisher);   
    if(installSite != null)
      data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallSite], installSite);   
    if(installCampaign != null)
      data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallCampaign], installCampaign);   
    if(installAdgroup != null)
      data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallAdgroup], installAdgroup);   
    if(installAd != null)
      data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallAd], installAd);   
    if(installKeyword != null)
      data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallKeyword], installKeyword);   
    if(facebookID != null)
      data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.FacebookID], facebookID);   
    
    if(android_adID != null)
      data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.AndroidAdID], android_adID);   
		
    // With no supplied fields there is nothing to report. For example, Gender.Unknown with both
    // counts null and no strings ends here.
    if(data.Count == 0)
    {              
      GA.LogWarning("GA: No data to send with NewUser event; event will not be added to queue");
      return;
    }
		
    // Hands the finished table to GA_Queue under the GA_User category.
    GA_Queue.AddItem(data, GA_Submit.CategoryType.GA_User, false);
  }

}
