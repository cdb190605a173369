using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Items 1 to 47: the boosters bought in the item tab (1, 10, 16, 22, 23, 24), the last fever (25)
/// and the free avatar (37) are purchases; the rest are the upgrade tab's steps and the second
/// avatar slot (36). Names and descriptions come from Xml/item (kr) or Xml/item-eng in id order;
/// prices are set here.
/// </summary>
public class ItemInfo
{
    public enum PriceType
    {
        COIN,
        CASH,   // candy
    };

    public class ItemSpec
    {
        public string name;
        public string desc;
        public int price;
        public PriceType priceType;

        public ItemSpec(string name, string desc, int price, PriceType priceType)
        {
            this.name = name;
            this.desc = desc;
            this.price = price;
            this.priceType = priceType;
        }
    }

    static ArrayList specList_ = new ArrayList();

    public static bool Init()
    {
        return Init("unkown");
    }

    /// <summary>
    /// Main runs this again whenever the server sends new sale percentages, so every run rebuilds
    /// the specs from their base prices.
    /// </summary>
    public static bool Init(string countryCode)
    {
        specList_.Clear();

        XmlTextReader xmlTextReader = XmlTable.Open("item", countryCode);

        if (xmlTextReader == null)
            return (false);

        ArrayList names = new ArrayList();
        ArrayList descs = new ArrayList();

        while (xmlTextReader.Read())
        {
            switch (xmlTextReader.Name)
            {
                case "name":
                    names.Add(xmlTextReader.ReadString());
                    break;
                case "description":
                    descs.Add(xmlTextReader.ReadString());
                    break;
            }
        }

        // P: sold at settingData.item_purchase_sale_percent, U: at item_upgrade_sale_percent.
        specList_.Add(P(new ItemSpec((string)names[0], (string)descs[0], 300, PriceType.COIN)));    // 1 Watch
        specList_.Add(U(new ItemSpec((string)names[1], (string)descs[1], 1000, PriceType.COIN)));    // 2 Gem Power Lv.2
        specList_.Add(U(new ItemSpec((string)names[2], (string)descs[2], 2000, PriceType.COIN)));    // 3 Gem Power Lv.3
        specList_.Add(U(new ItemSpec((string)names[3], (string)descs[3], 3000, PriceType.COIN)));    // 4 Gem Power Lv.4
        specList_.Add(U(new ItemSpec((string)names[4], (string)descs[4], 4000, PriceType.COIN)));    // 5 Gem Power Lv.5
        specList_.Add(U(new ItemSpec((string)names[5], (string)descs[5], 5000, PriceType.COIN)));    // 6 Gem Power Lv.6
        specList_.Add(U(new ItemSpec((string)names[6], (string)descs[6], 6000, PriceType.COIN)));    // 7 Gem Power Lv.7
        specList_.Add(U(new ItemSpec((string)names[7], (string)descs[7], 7000, PriceType.COIN)));    // 8 Gem Power Lv.8
        specList_.Add(U(new ItemSpec((string)names[8], (string)descs[8], 8000, PriceType.COIN)));    // 9 Gem Power Lv.9
        specList_.Add(P(new ItemSpec((string)names[9], (string)descs[9], 500, PriceType.COIN)));    // 10 Booster
        specList_.Add(U(new ItemSpec((string)names[10], (string)descs[10], 1000, PriceType.COIN)));    // 11 Bomb Lv.2
        specList_.Add(U(new ItemSpec((string)names[11], (string)descs[11], 2000, PriceType.COIN)));    // 12 Bomb Lv.3
        specList_.Add(U(new ItemSpec((string)names[12], (string)descs[12], 4000, PriceType.COIN)));    // 13 Bomb Lv.4
        specList_.Add(U(new ItemSpec((string)names[13], (string)descs[13], 8000, PriceType.COIN)));    // 14 Bomb Lv.5
        specList_.Add(U(new ItemSpec((string)names[14], (string)descs[14], 20, PriceType.CASH)));    // 15 Cham Gem
        specList_.Add(P(new ItemSpec((string)names[15], (string)descs[15], 800, PriceType.COIN)));    // 16 EXP x2
        specList_.Add(U(new ItemSpec((string)names[16], (string)descs[16], 1000, PriceType.COIN)));    // 17 Gem Luck Lv.2
        specList_.Add(U(new ItemSpec((string)names[17], (string)descs[17], 2000, PriceType.COIN)));    // 18 Gem Luck Lv.3
        specList_.Add(U(new ItemSpec((string)names[18], (string)descs[18], 3000, PriceType.COIN)));    // 19 Gem Luck Lv.4
        specList_.Add(U(new ItemSpec((string)names[19], (string)descs[19], 4000, PriceType.COIN)));    // 20 Gem Luck Lv.5
        specList_.Add(U(new ItemSpec((string)names[20], (string)descs[20], 5000, PriceType.COIN)));    // 21 Gem Luck Lv.6
        specList_.Add(P(new ItemSpec((string)names[21], (string)descs[21], 3, PriceType.CASH)));    // 22 Hyper Frog
        specList_.Add(P(new ItemSpec((string)names[22], (string)descs[22], 400, PriceType.COIN)));    // 23 Easy Start
        specList_.Add(P(new ItemSpec((string)names[23], (string)descs[23], 2, PriceType.CASH)));    // 24 6 Gems
        specList_.Add(P(new ItemSpec((string)names[24], (string)descs[24], 3, PriceType.CASH)));    // 25 Last Fever
        specList_.Add(U(new ItemSpec((string)names[25], (string)descs[25], 500, PriceType.COIN)));    // 26 Gem Link Lv.2
        specList_.Add(U(new ItemSpec((string)names[26], (string)descs[26], 1000, PriceType.COIN)));    // 27 Gem Link Lv.3
        specList_.Add(U(new ItemSpec((string)names[27], (string)descs[27], 1500, PriceType.COIN)));    // 28 Gem Link Lv.4
        specList_.Add(U(new ItemSpec((string)names[28], (string)descs[28], 2000, PriceType.COIN)));    // 29 Gem Link Lv.5
        specList_.Add(U(new ItemSpec((string)names[29], (string)descs[29], 2500, PriceType.COIN)));    // 30 Gem Link Lv.6
        specList_.Add(U(new ItemSpec((string)names[30], (string)descs[30], 3000, PriceType.COIN)));    // 31 Gem Link Lv.7
        specList_.Add(U(new ItemSpec((string)names[31], (string)descs[31], 3500, PriceType.COIN)));    // 32 Gem Link Lv.8
        specList_.Add(U(new ItemSpec((string)names[32], (string)descs[32], 4000, PriceType.COIN)));    // 33 Gem Link Lv.9
        specList_.Add(U(new ItemSpec((string)names[33], (string)descs[33], 4500, PriceType.COIN)));    // 34 Gem Link Lv.10
        specList_.Add(U(new ItemSpec((string)names[34], (string)descs[34], 5000, PriceType.COIN)));    // 35 Gem Link Lv.11
        specList_.Add(U(new ItemSpec((string)names[35], (string)descs[35], 30, PriceType.CASH)));    // 36 Second Avatar
        specList_.Add(P(new ItemSpec((string)names[36], (string)descs[36], 10, PriceType.CASH)));    // 37 Free Avatar
        specList_.Add(U(new ItemSpec((string)names[37], (string)descs[37], 500, PriceType.COIN)));    // 38 Time Bonus Lv.2
        specList_.Add(U(new ItemSpec((string)names[38], (string)descs[38], 1000, PriceType.COIN)));    // 39 Time Bonus Lv.3
        specList_.Add(U(new ItemSpec((string)names[39], (string)descs[39], 1500, PriceType.COIN)));    // 40 Time Bonus Lv.4
        specList_.Add(U(new ItemSpec((string)names[40], (string)descs[40], 2000, PriceType.COIN)));    // 41 Time Bonus Lv.5
        specList_.Add(U(new ItemSpec((string)names[41], (string)descs[41], 2500, PriceType.COIN)));    // 42 Time Bonus Lv.6
        specList_.Add(U(new ItemSpec((string)names[42], (string)descs[42], 3000, PriceType.COIN)));    // 43 Time Bonus Lv.7
        specList_.Add(U(new ItemSpec((string)names[43], (string)descs[43], 3500, PriceType.COIN)));    // 44 Time Bonus Lv.8
        specList_.Add(U(new ItemSpec((string)names[44], (string)descs[44], 4000, PriceType.COIN)));    // 45 Time Bonus Lv.9
        specList_.Add(U(new ItemSpec((string)names[45], (string)descs[45], 4500, PriceType.COIN)));    // 46 Time Bonus Lv.10
        specList_.Add(U(new ItemSpec((string)names[46], (string)descs[46], 5000, PriceType.COIN)));    // 47 Time Bonus Lv.11

        return (true);
    }

    public static ItemSpec FindItemSpec(int id)
    {
        if (id <= 0)
            return (null);
        if (id > specList_.Count)
            return (null);

        return ((ItemSpec)specList_[id - 1]);
    }

    /// <summary>
    /// The same rounding as AvatarFeature.Correction: 100 percent makes the item free, any other
    /// positive percent leaves at least 1.
    /// </summary>
    private static ItemSpec Correction(ItemSpec spec, int salePercent)
    {
        if (salePercent == 100)
        {
            spec.price = 0;
        }
        else if (salePercent > 0)
        {
            spec.price = Mathf.Max(1, spec.price - (int)((float)spec.price * (float)salePercent / 100f + 0.5f));
        }

        return (spec);
    }

    static private ItemSpec P(ItemSpec spec)
    {
        return (Correction(spec, Main.I.settingData.item_purchase_sale_percent));
    }

    static private ItemSpec U(ItemSpec spec)
    {
        return (Correction(spec, Main.I.settingData.item_upgrade_sale_percent));
    }
}
