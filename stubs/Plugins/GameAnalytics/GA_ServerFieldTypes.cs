// Stand-in for GameAnalytics' event field names (GA_ServerFieldTypes).
using System.Collections.Generic;

/// <summary>
/// The fields an event can carry and the key each one has in the event's data.
/// </summary>
public static class GA_ServerFieldTypes
{
    public enum FieldType
    {
        Gender,
        Birth_year,
        Friend_Count,
        Ios_id,
        Android_id,
        Platform,
        Device,
        Os,
        OsVersion,
        Sdk,
        InstallPublisher,
        InstallSite,
        InstallCampaign,
        InstallAdgroup,
        InstallAd,
        InstallKeyword,
        FacebookID,
        AndroidAdID,
        EventID,
        Currency,
        Amount
    }

    public static readonly Dictionary<FieldType, string> Fields = new Dictionary<FieldType, string>
    {
        { FieldType.Gender, "gender" },
        { FieldType.Birth_year, "birth_year" },
        { FieldType.Friend_Count, "friend_count" },
        { FieldType.Ios_id, "ios_id" },
        { FieldType.Android_id, "android_id" },
        { FieldType.Platform, "platform" },
        { FieldType.Device, "device" },
        { FieldType.Os, "os" },
        { FieldType.OsVersion, "os_version" },
        { FieldType.Sdk, "sdk" },
        { FieldType.InstallPublisher, "install_publisher" },
        { FieldType.InstallSite, "install_site" },
        { FieldType.InstallCampaign, "install_campaign" },
        { FieldType.InstallAdgroup, "install_adgroup" },
        { FieldType.InstallAd, "install_ad" },
        { FieldType.InstallKeyword, "install_keyword" },
        { FieldType.FacebookID, "facebook_id" },
        { FieldType.AndroidAdID, "android_ad_id" },
        { FieldType.EventID, "event_id" },
        { FieldType.Currency, "currency" },
        { FieldType.Amount, "amount" }
    };
}
