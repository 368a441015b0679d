/// <summary>
/// Reads facts about the device from the strings the engine reports.
/// </summary>
public static class DeviceChecking
{
    /// <summary>
    /// The Android API level in a SystemInfo.operatingSystem string, the number after "API-":
    /// "Android OS 4.0.4 / API-15 (IMM76D/...)" gives 15. A string with no API level (not Android)
    /// gives int.MaxValue: no Android limit applies.
    /// </summary>
    public static int getAPIFromString(string operatingSystem)
    {
        const string marker = "API-";
        if (string.IsNullOrEmpty(operatingSystem))
            return int.MaxValue;
        int start = operatingSystem.IndexOf(marker);
        if (start < 0)
            return int.MaxValue;
        start += marker.Length;
        int end = start;
        while (end < operatingSystem.Length && char.IsDigit(operatingSystem[end]))
            end++;
        if (end == start)
            return int.MaxValue;
        return int.Parse(operatingSystem.Substring(start, end - start));
    }
}
