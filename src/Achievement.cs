/*
 * Holds one achievement's enum key, display name and service ID, plus a completion flag that
 * defaults to false when omitted.
 */
using UnityEngine;

public class Achievement
{
    public AchievementName name;
    public string nameGoogle;
    public string idGoogle;

    public bool achivementComplete;

    public Achievement(AchievementName _name, string _nameGoogle, string _idGoogle, bool _achivementComplete = false)
    {
        name = _name;
        nameGoogle = _nameGoogle;
        idGoogle = _idGoogle;
        achivementComplete = _achivementComplete;
    }
}
