using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The game's message texts by id, read from Xml/systemtext (kr) or Xml/systemtext-eng. Texts may
/// hold markers that the callers replace: "00" and "01" for a value, "aa" and "bb" for a count and
/// its maximum, and a literal \n, which the message box and the notice turn into a line break.
/// </summary>
public class SystemTextInfo
{
    /// <summary>
    /// Names for the ids that callers ask for by name.
    /// </summary>
    public enum SYSTEX
    {
        NOT_ENOUGH_CANDY = 9,
        GOOGLE = 111,
        EXIT = 163,
        INVITATION_FRIEND = 164,
        GOOGLE_GUEST = 165,
    };

    public class SysTextSpec
    {
        public string description;

        public SysTextSpec(string description)
        {
            this.description = description;
        }
    }

    static Dictionary<int, SysTextSpec> specList_ = new Dictionary<int, SysTextSpec>();

    // Handed out for an id that is not loaded, such as any id before Init has run.
    static SysTextSpec emptySpec_ = new SysTextSpec(string.Empty);

    public static bool Init()
    {
        return Init("unkown");
    }

    public static bool Init(string countryCode)
    {
        specList_.Clear();

        XmlTextReader xmlTextReader = XmlTable.Open("systemtext", countryCode);

        if (xmlTextReader == null)
            return (false);

        // Each text is an <id> followed by its <description>.
        int id = 0;
        while (xmlTextReader.Read())
        {
            switch (xmlTextReader.Name)
            {
                case "id":
                    id = int.Parse(xmlTextReader.ReadString());
                    break;
                case "description":
                    specList_[id] = new SysTextSpec(xmlTextReader.ReadString());
                    break;
            }
        }

        return (true);
    }

    public static SysTextSpec FindSysTextSpec(int id)
    {
        SysTextSpec spec;
        if (specList_.TryGetValue(id, out spec))
            return (spec);

        return (emptySpec_);
    }
}
