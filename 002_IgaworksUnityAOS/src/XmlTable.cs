using UnityEngine;
using System.IO;
using System.Xml;

/// <summary>
/// Opens a table's XML the way AvatarFeature.Init does: TextAsset Xml/&lt;name&gt; for "kr",
/// Xml/&lt;name&gt;-eng for any other language.
/// </summary>
public static class XmlTable
{
    /// <summary>
    /// Returns null when the table is missing.
    /// </summary>
    public static XmlTextReader Open(string name, string countryCode)
    {
        TextAsset textAsset = (TextAsset)Resources.Load(countryCode != "kr" ? "Xml/" + name + "-eng" : "Xml/" + name);

        if (textAsset == null)
            return (null);

        XmlTextReader xmlTextReader = new XmlTextReader(new StringReader(textAsset.text));
        xmlTextReader.XmlResolver = null;
        return (xmlTextReader);
    }
}
