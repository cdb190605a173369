using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

/// <summary>
/// Levels 1 to Util.MAX_LEVEL, read from Xml/level in level order. A level's needExp is the exp
/// that fills the gauge from the level before it; bonusPercent and bonusCash are what reaching it
/// gives.
/// </summary>
public class LevelInfo
{
    public class LevelSpec
    {
        public uint needExp;
        public float bonusPercent;
        public int bonusCash;

        public LevelSpec(uint needExp, float bonusPercent, int bonusCash)
        {
            this.needExp = needExp;
            this.bonusPercent = bonusPercent;
            this.bonusCash = bonusCash;
        }
    }

    static ArrayList specList_ = new ArrayList();

    public static bool Init()
    {
        specList_.Clear();

        // The table holds numbers only, so there is one file for every language.
        TextAsset text = (TextAsset)Resources.Load("Xml/level");

        if (text == null)
            return (false);

        XmlTextReader xmlTextReader = new XmlTextReader(new StringReader(text.text));
        xmlTextReader.XmlResolver = null;

        uint needExp = 0;
        float bonusPercent = 0;
        while (xmlTextReader.Read())
        {
            switch (xmlTextReader.Name)
            {
                case "needExp":
                    needExp = uint.Parse(xmlTextReader.ReadString());
                    break;
                case "bonusPercent":
                    bonusPercent = float.Parse(xmlTextReader.ReadString(), CultureInfo.InvariantCulture);
                    break;
                case "bonusCash":
                    specList_.Add(new LevelSpec(needExp, bonusPercent, int.Parse(xmlTextReader.ReadString())));
                    break;
            }
        }

        return (true);
    }

    public static LevelSpec FindLevelSpec(int level)
    {
        if (level <= 0)
            return (null);
        if (level > specList_.Count)
            return (null);

        return ((LevelSpec)specList_[level - 1]);
    }
}
