/*
 * Keeps level records from LevelInfo.xml in levelInfoDict, keyed by each level's Name. ReadXml
 * first copies the default from Resources when the file is missing, then loads it. LoadXml
 * rebuilds the dictionary from that document, and UpdateXml edits the file and then calls LoadXml,
 * so the dictionary follows every save. GetStarNum reads only the dictionary, so LoadXml must have
 * run first.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// The level data, saved as Application.persistentDataPath/LevelInfo.xml; the first read copies the
/// default that ships in Resources.
/// </summary>
public class XmlManager {

    private static XmlManager instance;
    public static XmlManager Instance {
        get {
            if (instance == null) {
                instance = new XmlManager();
            }
            return instance;
        }
    }

    public Dictionary<string, LevelInfo> levelInfoDict = new Dictionary<string, LevelInfo>();

    private string XmlPath {
        get { return Path.Combine(Application.persistentDataPath, "LevelInfo.xml"); }
    }

    private XmlDocument ReadXml() {
        if (!File.Exists(XmlPath)) {
            Directory.CreateDirectory(Application.persistentDataPath);
            // The folder is made first so the write works on a new data path.
            File.WriteAllText(XmlPath, Resources.Load<TextAsset>("LevelInfo").text);
        }
        XmlDocument doc = new XmlDocument();
        doc.Load(XmlPath);
        return doc;
    }

    public void LoadXml() {
        levelInfoDict.Clear();
        foreach (XmlElement level in ReadXml().DocumentElement.ChildNodes) {
            LevelInfo info = new LevelInfo();
            info.name = level["Name"].InnerText;
            // int.Parse throws FormatException on text that is not a whole number.
            info.state = int.Parse(level["State"].InnerText);
            info.star1 = int.Parse(level["Star1"].InnerText);
            info.star2 = int.Parse(level["Star2"].InnerText);
            info.star3 = int.Parse(level["Star3"].InnerText);
            info.price = int.Parse(level["Price"].InnerText);
            // A repeated Name keeps the later record.
            levelInfoDict[info.name] = info;
        }
    }

    /// <summary>
    /// Sets one field ("State", "Star1", "Star2" or "Star3") of the named level and saves.
    /// </summary>
    public void UpdateXml(string levelName, string field, int value) {
        XmlDocument doc = ReadXml();
        foreach (XmlElement level in doc.DocumentElement.ChildNodes) {
            if (level["Name"].InnerText == levelName) {
                // Every element with that Name is changed; with no match, the file is saved
                // unchanged.
                level[field].InnerText = value.ToString();
            }
        }
        doc.Save(XmlPath);
        LoadXml();
    }

    public int GetStarNum() {
        int starNum = 0;
        foreach (LevelInfo info in levelInfoDict.Values) {
            // Adds all three star fields of each level, e.g. 1 + 1 + 0 and 1 + 0 + 0 make 3.
            starNum += info.star1 + info.star2 + info.star3;
        }
        return starNum;
    }
}
