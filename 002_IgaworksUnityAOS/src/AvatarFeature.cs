/*
 * Builds the static catalogue of avatar features. Init picks a localized XML text asset and
 * collects every name and description element in document order. It then creates a fixed table of
 * Feature entries, taking each entry's display text from those lists by position. Each entry
 * passes through C, which applies the sale percentage from Main.I.settingData to its price before
 * it is stored in featureList_. FindFeature looks entries up by avatar index, and Init uses it to
 * count the non-event entries; Init must run before either is used, and calling it again rebuilds
 * the list with the current sale setting.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class AvatarFeature
{
    /// <summary>
    /// Kind of effect an avatar grants; how val_ is read depends on this kind.
    /// </summary>
    public enum FeatureType
    {
        NONE,                  // 없음
        RESULT_BONUS_SCORE_PERCENT,  // 점수 보너스 지급 강화
        START_BONUS_SCORE, // 시작시 점수 보너스 획득
        EXP_PERCENT,      // 지급되는 경험치, 캔디보너스 강화
        START_X5_GEM, // 게임 시작시 보너스 보석(x5) 지급
        START_X9_GEM, // 게임 시작시 랜덤 보석(x9) 지급
        MULT_GEM_PERCENT, // 보석 아이템 획득시 일정 확률로(%) 보석 아이템 추가 지급
        START_LINK_GEM, // 게임 시작시 연결 보석으로 변경
        PLUS_PLAY_TIME, // 타임모드 제한 시간 (추가)
        COIN_PERCENT,    // 지급되는 코인 강화
        START_CHAM_GEM, // 게임 시작시 참 보석 지급
        PLUS_BONUS_TIME,   // 보석 x5 획득시 보너스 시간 추가 횟수 강화
        COMBO_BONUS_TIME,   // 보석 6개 이상 Combo를 할 경우 보너스 시간 추가 강화
    };

    public class Feature
    {
        public enum ClassType
        {
            NORMAL,
            RARE,
        };

        public enum PriceType
        {
            CANDY,
            COIN,
            EVENT,
        };

        public byte avatarIndex_;//아바타의 순번...
        public FeatureType type_;
        public string name_;
        public string desc_;
        /// <summary>
        /// Strength of the effect, read according to type_; for example 500000 for the
        /// START_BONUS_SCORE entry and 20 for avatar 1's RESULT_BONUS_SCORE_PERCENT entry.
        /// </summary>
        public int val_;
        /// <summary>
        /// Price after the sale correction in Correction, paid in the currency named by priceType_.
        /// </summary>
        public int price_;
        public PriceType priceType_;
        public ClassType classType_;

        public Feature(byte avatarIndex, FeatureType type, string name, string desc, int val, int price, PriceType priceType, ClassType classType)
        {
            this.avatarIndex_ = avatarIndex;
            this.type_ = type;
            this.name_ = name;
            this.desc_ = desc;
            this.val_ = val;
            this.price_ = price;
            this.priceType_ = priceType;
            this.classType_ = classType;
        }

        public bool IsType(FeatureType type)
        {
            if (type == type_)
                return (true);

            return (false);
        }
    }

    
    static private Dictionary<string,int> aj;
    
    /// <summary>
    /// Holds Feature objects only, since FindFeature casts each element back to Feature.
    /// </summary>
    public static ArrayList featureList_ = new ArrayList();
    /// <summary>
    /// Recounted at the end of each successful Init; no entry in the current table is EVENT, so it
    /// equals the list count of 21.
    /// </summary>
    public static int numberExceptEvent = 0; // 이벤트용을 제외한 숫자

    public static bool Init()
    {
        // The default code is not "kr", so this overload always loads the English asset.
        return Init("unkown");
    }

    public static bool Init(string countryCode)
    {
        // Cleared first, so if the asset is missing the list stays empty instead of keeping
        // entries from an earlier call.
        featureList_.Clear();

        TextAsset text;

        // Exact, case-sensitive match: only "kr" selects the Korean asset, and any other code,
        // including null, gets the English one.
        if (countryCode != "kr")
        {
            text = (TextAsset)Resources.Load("Xml/avatar-eng");
        }
        else
        {
            text = (TextAsset)Resources.Load("Xml/avatar");
        }

        if (text == null)
            return (false);

        XmlTextReader xmlTextReader;
        ArrayList names = new ArrayList();
        ArrayList descriptions = new ArrayList();

        xmlTextReader = new XmlTextReader(new StringReader(text.text));
        // With no resolver, no external DTD or entity is fetched while parsing.
        xmlTextReader.XmlResolver = null;

        // Every element named name or description is collected in document order regardless of
        // nesting, so its position alone ties a piece of text to a feature.
        while (xmlTextReader.Read())
        {
            string elementName = xmlTextReader.Name;
            {
                switch (elementName)
                {
                    case "name":
                        names.Add(xmlTextReader.ReadString());
                        break;
                    case "description":
                        // Turns the two-character sequence backslash-n written in the XML into a
                        // real line break.
                        descriptions.Add(xmlTextReader.ReadString().Replace("\\n", "\n"));
                        break;
                }
            }
        }

        // Name and description indexes are hard-coded, so the asset must hold at least 21 of each,
        // in the order these indexes expect; fewer throws an out-of-range exception. List order is
        // not avatar order: avatar 12 is added first and avatar 17 third.
        featureList_.Add(C(new Feature(12, FeatureType.RESULT_BONUS_SCORE_PERCENT,
            (string)names[0], (string)descriptions[0], 5, 500, Feature.PriceType.COIN, Feature.ClassType.NORMAL)));

        featureList_.Add(C(new Feature(13, FeatureType.START_X5_GEM,
            (string)names[1], (string)descriptions[1], 3, 999, Feature.PriceType.COIN, Feature.ClassType.NORMAL)));

        featureList_.Add(C(new Feature(17, FeatureType.START_X9_GEM,
            (string)names[16], (string)descriptions[16], 3, 1500, Feature.PriceType.COIN, Feature.ClassType.NORMAL)));



        featureList_.Add(C(new Feature(1, FeatureType.RESULT_BONUS_SCORE_PERCENT,
            (string)names[2], (string)descriptions[2], 20, 99, Feature.PriceType.CANDY, Feature.ClassType.NORMAL)));

        featureList_.Add(C(new Feature(2, FeatureType.START_BONUS_SCORE,
            (string)names[3], (string)descriptions[3], 500000, 50, Feature.PriceType.CANDY, Feature.ClassType.NORMAL)));

        featureList_.Add(C(new Feature(3, FeatureType.EXP_PERCENT,
            (string)names[4], (string)descriptions[4], 100, 69, Feature.PriceType.CANDY, Feature.ClassType.NORMAL)));

        featureList_.Add(C(new Feature(4, FeatureType.START_X9_GEM,
            (string)names[5], (string)descriptions[5], 5, 50, Feature.PriceType.CANDY, Feature.ClassType.NORMAL)));

        featureList_.Add(C(new Feature(5, FeatureType.COIN_PERCENT,
            (string)names[6], (string)descriptions[6], 100, 50, Feature.PriceType.CANDY, Feature.ClassType.NORMAL)));

        featureList_.Add(C(new Feature(6, FeatureType.MULT_GEM_PERCENT,
            (string)names[7], (string)descriptions[7], 3, 35, Feature.PriceType.CANDY, Feature.ClassType.NORMAL)));

        featureList_.Add(C(new Feature(7, FeatureType.MULT_GEM_PERCENT,
            (string)names[8], (string)descriptions[8], 5, 69, Feature.PriceType.CANDY, Feature.ClassType.NORMAL)));

        featureList_.Add(C(new Feature(8, FeatureType.START_LINK_GEM,
            (string)names[9], (string)descriptions[9], 5, 69, Feature.PriceType.CANDY, Feature.ClassType.NORMAL)));

        featureList_.Add(C(new Feature(9, FeatureType.PLUS_PLAY_TIME,
            (string)names[10], (string)descriptions[10], 10, 50, Feature.PriceType.CANDY, Feature.ClassType.NORMAL)));

        featureList_.Add(C(new Feature(10, FeatureType.PLUS_PLAY_TIME,
            (string)names[11], (string)descriptions[11], 20, 99, Feature.PriceType.CANDY, Feature.ClassType.NORMAL)));

        featureList_.Add(C(new Feature(11, FeatureType.START_CHAM_GEM,
            (string)names[12], (string)descriptions[12], 3, 50, Feature.PriceType.CANDY, Feature.ClassType.NORMAL)));

        featureList_.Add(C(new Feature(14, FeatureType.PLUS_BONUS_TIME,
            (string)names[13], (string)descriptions[13], 2, 199, Feature.PriceType.CANDY, Feature.ClassType.RARE)));

        featureList_.Add(C(new Feature(15, FeatureType.COMBO_BONUS_TIME,
            (string)names[14], (string)descriptions[14], 30, 199, Feature.PriceType.CANDY, Feature.ClassType.RARE)));

        featureList_.Add(C(new Feature(16, FeatureType.START_LINK_GEM,
            (string)names[15], (string)descriptions[15], 7, 249, Feature.PriceType.CANDY, Feature.ClassType.RARE)));

        featureList_.Add(C(new Feature(18, FeatureType.MULT_GEM_PERCENT,
            (string)names[17], (string)descriptions[17], 20, 249, Feature.PriceType.CANDY, Feature.ClassType.RARE)));

        featureList_.Add(C(new Feature(19, FeatureType.PLUS_PLAY_TIME,
            (string)names[18], (string)descriptions[18], 30, 299, Feature.PriceType.CANDY, Feature.ClassType.RARE)));

        featureList_.Add(C(new Feature(20, FeatureType.START_X9_GEM,
            (string)names[19], (string)descriptions[19], 7, 199, Feature.PriceType.CANDY, Feature.ClassType.RARE)));

        featureList_.Add(C(new Feature(21, FeatureType.RESULT_BONUS_SCORE_PERCENT,
            (string)names[20], (string)descriptions[20], 30, 299, Feature.PriceType.CANDY, Feature.ClassType.RARE)));

        // Looks up indexes 1 to Count, which relies on the avatar indexes forming exactly that
        // unbroken range; the current table uses 1 to 21.
        numberExceptEvent = 0;
        for (int z = 0; z < featureList_.Count; z++)
        {
            if (FindFeature(z + 1).priceType_ != Feature.PriceType.EVENT)
                numberExceptEvent++;
        }

        return (true);
    }

    /// <summary>
    /// Linear search by avatarIndex_. Indexes below 1 or above the list size return null without
    /// searching, so only indexes from 1 to Count can ever be found.
    /// </summary>
    public static Feature FindFeature(int avatarIndex)
    {
        if (avatarIndex <= 0)
            return (null);
        if (avatarIndex > featureList_.Count)
            return (null);
        for (int i = 0; i < featureList_.Count; i++)
        {
            Feature f = (Feature)featureList_[i];
            if (f.avatarIndex_ == avatarIndex)
                return (f);
        }

        return (null);
    }

    /// <summary>
    /// Changes the passed feature in place and returns the same object. A sale of 100 makes the
    /// feature free. A positive sale subtracts the rounded discount but keeps a price of at least
    /// 1, and zero or a negative value leaves the price unchanged.
    /// </summary>
    private static Feature Correction(Feature feature)
    {
        if (Main.I.settingData.avatar_sale_percent == 100)
        {
            feature.price_ = 0;
        }
        else if (Main.I.settingData.avatar_sale_percent > 0)
        {
            // Price 99 at 30 percent gives 29.7 + 0.5 = 30.2, truncated to 30, so the price
            // becomes 69. Price 50 at 99 percent gives a discount of 50 and a result of 0, raised
            // to 1; values over 100 also end at 1.
            feature.price_ = Mathf.Max(1, feature.price_ - (int)((float)feature.price_ * (float)Main.I.settingData.avatar_sale_percent / 100f + 0.5f)); 
        }

        return (feature);
    }

    /// <summary>
    /// Short alias used by Init so each table row stays compact.
    /// </summary>
    static private Feature C(Feature feature)
    {
        return (Correction(feature));
    }
}
