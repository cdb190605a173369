using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The tutorial's texts 1 to 19, read from Xml/tutorial (kr) or Xml/tutorial-eng in id order.
/// GUITutorialDlg draws them by fixed id on its seven pages.
/// </summary>
public class TutorialInfo
{
    public class TutorialSpec
    {
        public string tutorial;

        public TutorialSpec(string tutorial)
        {
            this.tutorial = tutorial;
        }
    }

    static ArrayList specList_ = new ArrayList();

    public static bool Init()
    {
        return Init("unkown");
    }

    public static bool Init(string countryCode)
    {
        specList_.Clear();

        XmlTextReader xmlTextReader = XmlTable.Open("tutorial", countryCode);

        if (xmlTextReader == null)
            return (false);

        while (xmlTextReader.Read())
        {
            if (xmlTextReader.Name == "tutorial")
                specList_.Add(new TutorialSpec(xmlTextReader.ReadString()));
        }

        return (true);
    }

    public static TutorialSpec FindTutorialSpec(int id)
    {
        if (id <= 0)
            return (null);
        if (id > specList_.Count)
            return (null);

        return ((TutorialSpec)specList_[id - 1]);
    }
}
