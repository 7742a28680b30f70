/*
 * Contains an empty save component, a pair of IMGUI scenes that store a typed string in
 * PlayerPrefs under a typed key and switch between scenes s1 and s2, and an XML reader. The reader
 * looks up story entries by id in gameData.xml under StreamingAssets. On Android it goes through
 * WWW, because StreamingAssets there is packed inside the app and not reachable through File;
 * elsewhere it reads the file directly.
 */
using System.IO;
using System.Xml;
using UnityEngine;
/// <summary>
/// Has no members.
/// </summary>
public class save : MonoBehaviour {
}
//数据存储
public class Scene1Script : MonoBehaviour
{
    private string str = "剧情";
    private string str_id = "id1";
    void OnGUI()
    {
        GUILayout.Label("Unity3D数据存储示例程序", GUILayout.Height(25));
        GUILayout.Label("剧情id", GUILayout.Height(25));
        str_id = GUILayout.TextField(str_id, GUILayout.Height(25));

        GUILayout.Label("剧情：", GUILayout.Height(25));
        str = GUILayout.TextField(str, GUILayout.Height(25));

        // Stores the text under the typed key, then loads scene s2 through the legacy
        // Application.LoadLevel.
        if (GUILayout.Button("提交数据", GUILayout.Height(25)))
        {
            PlayerPrefs.SetString(str_id, str);
            Application.LoadLevel("s2");
        }
    }
}
//数据存储
public class Scene2Script : MonoBehaviour
{
    private string str = "剧情";
    private string str_id = "id1";
    void Start()
    {
        // Reads the entry for the default key; "DefaultValue" is returned when the key is absent.
        str = PlayerPrefs.GetString(str_id, "DefaultValue");
    }

    void OnGUI()
    {
        GUILayout.Label("Unity3D数据存储示例程序", GUILayout.Height(25));
        GUILayout.Label("剧情id", GUILayout.Height(25));
        str_id = GUILayout.TextField(str_id, GUILayout.Height(25));
        GUILayout.Label("剧情：" + str, GUILayout.Height(25));

        if (GUILayout.Button("显示", GUILayout.Height(25)))
        {
            // Re-reads using whatever key is currently typed.
            str = PlayerPrefs.GetString(str_id, "DefaultValue");
        }

        if (GUILayout.Button("返回场景", GUILayout.Height(25)))
        {
            Application.LoadLevel("s1");
        }
    }
}
// Xml文件处理器
public class xmlSave : MonoBehaviour
{
    private string story = "none";
    private string str_id = "1";
    /// <summary>
    /// Writes a sample document (story, story_id with id 1, story_txt) under Application.dataPath,
    /// only when no file exists there; an existing file is left untouched.
    /// </summary>
    public void CreateXml(string Fname)
    {
        string path = Application.dataPath + "/" + Fname;
        if (!File.Exists(path))
        {
            XmlDocument xmldoc = new XmlDocument();
            XmlElement xmlelem = xmldoc.CreateElement("story");

            XmlElement xmlelem1 = xmldoc.CreateElement("story_id");
            xmlelem1.SetAttribute("id", "1");
            XmlElement xmlelem2 = xmldoc.CreateElement("story_txt");
            xmlelem2.InnerText = "sdsfgsg";
            xmlelem1.AppendChild(xmlelem2);

            xmlelem.AppendChild(xmlelem1);
            xmldoc.AppendChild(xmlelem);
            xmldoc.Save(path);
        }
    }
    public string ReadXml_android(string Fname, string story_id)
    {
        string path = Application.streamingAssetsPath + "/" + Fname;
        WWW www = new WWW(path);
        // Busy-waits on the request, blocking the calling frame until the download completes.
        while (!www.isDone)
        {
        }
        XmlDocument xmldoc = new XmlDocument();
        // A null resolver stops external DTDs or entities from being fetched.
        xmldoc.XmlResolver = null;
        xmldoc.LoadXml(www.text);
        // Expects a root element named memory whose children carry an id attribute. For the
        // matching child, the text of each sub-element is appended with a leading comma; for
        // example, children with texts x and y give ",x,y". If nothing matches, an empty string is
        // returned.
        XmlNodeList xnl = xmldoc.SelectSingleNode("memory").ChildNodes;
        foreach (XmlElement xn in xnl)
        {
            if (xn.GetAttribute("id") == story_id)
            {
                string t = string.Empty;
                foreach (XmlElement element in xn)
                {
                    t = t + "," + element.InnerText;
                }
                return t;
            }
        }
        return string.Empty;
    }
    // Xml文件读入数据
    public string ReadXml(string Fname,string story_id)
    {
        string path = Application.streamingAssetsPath + "/" + Fname;
        if (File.Exists(path))
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.Load(path);
            XmlNodeList xnl = xmldoc.SelectSingleNode("memory").ChildNodes;
            foreach (XmlElement xn in xnl)
            {
                if (xn.GetAttribute("id") == story_id)
                {
                    string t = string.Empty;
                    foreach (XmlElement element in xn)
                    {
                        t = t + "," + element.InnerText;
                    }
                    return t;
                }
            }
        }
        return path;
    }

    void OnGUI()
    {
        GUILayout.Label("剧情:", GUILayout.Height(25));
        str_id = GUILayout.TextField(str_id, GUILayout.Height(25));
        GUILayout.Label(story, GUILayout.Height(250));
        if (GUILayout.Button("显示数据", GUILayout.Height(25)))
        {
            // Picks the reader by platform, then shows the result and logs it.
            if (Application.platform == RuntimePlatform.Android)
            {
                story = ReadXml_android("gameData.xml", str_id);
            }
            else
            {
                story = ReadXml("gameData.xml", str_id);
            }
            Debug.Log(story);
        }
    }
}
