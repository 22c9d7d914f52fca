/*
 * Loads, saves and formats player statistics kept in the persisted key-value store, using the
 * inspector-assigned stats array mirrored into the static StaticStats so that static helpers can
 * reach it. On first run, when the "PrefsHaveValues" key is absent, Awake writes each stat's
 * default value, imports values from an older save format if one is found, marks the store as set
 * up and then loads. Later runs only load. Loading turns each stored string into display text
 * according to the stat's type and falls back to "-" when parsing fails. saveValue and
 * incrementValue write straight to the store by key and leave the cached stat values as they are.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System;

public class StatTracker : MonoBehaviour
{
    public MenuScreen menu;

    public stat[] stats;
    public static stat[] StaticStats;

    /// <summary>
    /// Score thresholds for the medal tiers, rising in steps of 50.
    /// </summary>
    public const int POINTS_FOR_BRONZE = 50;
    public const int POINTS_FOR_SILVER = 100;
    public const int POINTS_FOR_GOLD = 150;
    public const int POINTS_FOR_PLATINUM = 200;

    /// <summary>
    /// Store keys under which the medal counts, scores, coin totals and unlock settings are saved.
    /// </summary>
    public const string BRONZE_MEDALS_PREF = "BronzeMedals";
    public const string SILVER_MEDALS_PREF = "SilverMedals";
    public const string GOLD_MEDALS_PREF = "GoldMedals";
    public const string PLATINUM_MEDALS_PREF = "PlatinumMedals";

    public const string HIGHSCORE_PREF = "HighScore";
    public const string CURRENT_SCORE_PREF = "CurrentScore";

    public const string TOTAL_COIN_PREF = "TotalCoins";
    public const string CURRENT_COINS_PREF = "CurrentCoins";
    public const string MATCH_COINS_PREF = "MatchCoins";
    public const string TOTAL_MATCH_COINS_PREF = "TotalMatchCoins";

    public const string DOUBLER_PREF = "Doubler";
    public const string COIN_MODE_PREF = "CoinMode";
    public const string TEAMS_UNLOCKED_PREF = "TeamsUnlocked";
    public const string TIME_LEFT_UNTIL_NEW_VIDEO_PREF = "TimeLeftToWait";

    /// <summary>
    /// Maps each old-format key to its current store key; filled only when checkOldData finds old
    /// data.
    /// </summary>
    private Dictionary<string, string> oldDataNames;

    void Awake()
    {
        if (PersistedData.HasKey("PrefsHaveValues") == true )
        {
            // StaticStats must be set before loadAllValues, which reads through it; on the
            // first-run path saveAllValues sets it instead.
            StaticStats = stats;
            loadAllValues();
            menu.UpdateText();
        }

        else
        {
            // saveAllValues writes defaults only for missing keys, and checkOldData then
            // overwrites them, so imported values win over defaults.
            saveAllValues();
            checkOldData();
            PersistedData.SetData("PrefsHaveValues", "true");
            loadAllValues();
            menu.UpdateText();
        }
    }


    private void checkOldData()
    {
        // The import runs when PlayerPrefs holds "kickedCount" or when the old XML preferences
        // file exists at its fixed path.
        if (PlayerPrefs.HasKey("kickedCount") == true || File.Exists("/data/data/com.galvalor.striker/shared_prefs/Cocos2dxPrefsFile.xml") == true)
        {
            Dictionary<string, string> currentKeys = new Dictionary<string, string>();
            this.oldDataNames = new System.Collections.Generic.Dictionary<string, string>
            {
                {
                    "attemptsCount",
                    "AverageAttempts"
                }, 
                {
                    "avgScoreTime",
                    "AverageTime"
                }, 
                {
                    "cleanGoalCount",
                    "PercentClean"
                }, 
                {
                    "defenderHitCount",
                    "DefendersHit"
                }, 
                {
                    "gamesPlayed",
                    "GamesPlayed"
                }, 
                {
                    "goalCount",
                    "TotalGoals"
                }, 
                {
                    "highScore",
                    HIGHSCORE_PREF
                }, 
                {
                    "kickedCount",
                    "KickedCount"
                }, 
                {
                    "longestGameTime",
                    "LongestGame"
                }, 
                {
                    "totalGameTime",
                    "TotalTimePlayed"
                }, 
                {
                    "timeUpGoalCount",
                    "TimeUpGoals"
                },
                {
                    "bronze",
                    BRONZE_MEDALS_PREF
                },{
                    "silver",
                    SILVER_MEDALS_PREF
                },
                {
                    "gold",
                    GOLD_MEDALS_PREF
                },
                {
                    "platinum",
                    PLATINUM_MEDALS_PREF
                },
                {
                    "totalCoins",
                    TOTAL_COIN_PREF
                },
                {
                    "currentCoins",
                    CURRENT_COINS_PREF
                },
                {
                    "totalMatchCoins",
                    TOTAL_MATCH_COINS_PREF
                },
                {
                    "averageMatchCoins",
                    "AverageMatchCoins"
                },
                {
                    "doubler",
                    DOUBLER_PREF
                },
                {
                    "coinMode",
                    COIN_MODE_PREF
                },
                {
                    "teamsUnlocked",
                    TEAMS_UNLOCKED_PREF
                },
                {
                    "timeLeftToWait",
                    TIME_LEFT_UNTIL_NEW_VIDEO_PREF
                }
            }; 

            XmlDocument doc = new XmlDocument();
            // A null resolver keeps the parser from fetching external DTDs or entities referenced
            // by the file.
            doc.XmlResolver = null;
            // With no file, the empty "<map></map>" root parses to no children, so nothing is
            // added.
            string myXmlString = File.Exists("/data/data/com.galvalor.striker/shared_prefs/Cocos2dxPrefsFile.xml") ? File.ReadAllText("/data/data/com.galvalor.striker/shared_prefs/Cocos2dxPrefsFile.xml") : "<map></map>";
            // Drops everything before the first "<map>", such as an XML declaration, so parsing
            // starts at the root; if "<map>" is absent, IndexOf returns -1 and Substring throws.
            myXmlString = myXmlString.Substring(myXmlString.IndexOf("<map>"));
            doc.LoadXml(myXmlString);

            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                // The first attribute of each child node is taken as the key and the second as the
                // value; a repeated key makes Add throw.
                currentKeys.Add(node.Attributes[0].Value, node.Attributes[1].Value);
            }

            foreach (KeyValuePair<string, string> item in this.oldDataNames)
            {
                string outVal = string.Empty;
                // TryGetValue leaves outVal null for a missing key, so absent old values are
                // skipped instead of written as empty.
                currentKeys.TryGetValue(item.Key, out outVal);
                if (outVal != null)
                {
                    PersistedData.SetData(item.Value, outVal);
                }

                // These derived values are recomputed for every mapping entry: PercentDeflected is
                // TotalGoals minus cleanGoalCount (40 goals and 30 clean gives 10), and
                // TotalMissed is KickedCount minus TotalGoals (55 kicks and 40 goals gives 15),
                // both read through PlayerPrefs.GetString.
                currentKeys.TryGetValue("cleanGoalCount", out outVal);
                PersistedData.SetData("PercentDeflected", (int.Parse(PlayerPrefs.GetString("TotalGoals")) - int.Parse(outVal ?? "0")).ToString());
                PersistedData.SetData("TotalMissed", (int.Parse(PlayerPrefs.GetString("KickedCount")) - int.Parse(PlayerPrefs.GetString("TotalGoals"))).ToString());

                // Any positive kick count marks the tutorial as already played.
                if (int.Parse(PlayerPrefs.GetString("KickedCount")) > 0)
                {
                    PersistedData.SetData("PlayedTutorial", "true");
                }
            }
        }
    }

    public void loadAllValues()
    {
        // Loops over stats but indexes StaticStats, which refer to the same array once Awake has
        // run; entries with empty names are skipped.
        for (int i = 0; i < stats.Length; i++)
        {
            if (stats[i].name.Length > 0)
            {
                loadSwitch(StaticStats[i]);
            }
        }
    }

    public static string loadValue(string savedName)
    {
        for (int i = 0; i < StaticStats.Length; i++)
        {
            // Returns the first stat with a matching name, reloaded from the store before its
            // value is read; an unknown name gives an empty string.
            if (StaticStats[i].name == savedName)
            {
                loadSwitch(StaticStats[i]);
                return StaticStats[i].value;
            }
        }
        return string.Empty;
    }

    public static void saveValue(string savedName , string value)
    {
        PersistedData.SetData(savedName, value);
    }

    public static void incrementValue(string savedName)
    {
        int _val = 0;
        // A missing or non-numeric stored value counts as 0, so the first increment stores "1".
        int.TryParse(PersistedData.GetData(savedName), out _val);
        _val++;
        PersistedData.SetData(savedName, _val.ToString());
    }

    public void saveAllValues()
    {
        StaticStats = stats;
        for (int i = 0; i < StaticStats.Length; i++)
        {
            // Keys that already exist keep their saved values; only missing keys receive the
            // inspector default.
            if (StaticStats[i].name.Length > 0 && !PersistedData.HasKey(StaticStats[i].name))
            {
                PersistedData.SetData(StaticStats[i].name, StaticStats[i].value);
            }
        }
    }

    static void loadSwitch(stat current)
    {
        try
        {
            switch (current.type)
            {
                case stat.Type.Integer:
                case stat.Type.Float:
                case stat.Type.String:
                    current.value = PersistedData.GetData(current.name);
                    break;
                case stat.Type.time:
                    // Time is stored as seconds, so 3725 becomes 01:02:05; casting TotalHours
                    // keeps hours past a day, so 90000 becomes 25:00:00.
                    TimeSpan _t = TimeSpan.FromSeconds(float.Parse(PersistedData.GetData(current.name)));
                    current.value = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)_t.TotalHours, _t.Minutes, _t.Seconds);
                    break;
                case stat.Type.Percentage:
                    // Percentages are only reparsed and reformatted as numbers, with no scaling
                    // and no percent sign added.
                    float val = float.Parse(PersistedData.GetData(current.name));
                    current.value = val.ToString();
                    break;
            }
        }
        catch
        {
            // Any exception, for example a stored value that fails to parse, shows "-" in place of
            // the value.
            current.value = "-";
        }
    }
}
