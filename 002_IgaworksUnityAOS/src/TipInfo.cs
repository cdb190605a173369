using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The loading tips, read from Xml/tip (kr) or Xml/tip-eng and numbered from 1 in document order.
/// </summary>
public class TipInfo
{
    public class TipSpec
    {
        public string tip;

        public TipSpec(string tip)
        {
            this.tip = tip;
        }
    }

    static ArrayList specList_ = new ArrayList();

    public static bool Init(string countryCode)
    {
        specList_.Clear();

        XmlTextReader xmlTextReader = XmlTable.Open("tip", countryCode);

        if (xmlTextReader == null)
            return (false);

        while (xmlTextReader.Read())
        {
            if (xmlTextReader.Name == "tip")
                specList_.Add(new TipSpec(xmlTextReader.ReadString()));
        }

        return (true);
    }

    public static int GetCount()
    {
        return (specList_.Count);
    }

    /// <summary>
    /// Returns null for a number outside 1 to GetCount().
    /// </summary>
    public static TipSpec FindTipSpec(int n)
    {
        if (n <= 0)
            return (null);
        if (n > specList_.Count)
            return (null);

        return ((TipSpec)specList_[n - 1]);
    }
}
