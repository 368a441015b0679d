using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The text table read from an XML TextAsset in Resources: a Texts root holding one Item per
/// text id. Converts to false when there is no table, so callers can test it with if.
/// </summary>
[XmlRoot("Texts")]
public class LanguageXMLManager
{
    [XmlElement("Item")]
    public List<LanguageXMLItem> SavedItems = new List<LanguageXMLItem>();

    /// <summary>
    /// Returns null when the resource does not exist.
    /// </summary>
    public static LanguageXMLManager Load(string name)
    {
        TextAsset xml = Resources.Load(name) as TextAsset;
        if (xml == null)
        {
            DebugMessages.Write("Text table not found: " + name);
            return null;
        }
        XmlSerializer serializer = new XmlSerializer(typeof(LanguageXMLManager));
        using (StringReader reader = new StringReader(xml.text))
        {
            return serializer.Deserialize(reader) as LanguageXMLManager;
        }
    }

    public static implicit operator bool(LanguageXMLManager table)
    {
        return table != null;
    }
}
