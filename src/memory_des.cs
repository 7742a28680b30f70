/*
 * Paged panel listing entries from gameData.xml in streaming assets, six per page in
 * skill_des_text. Opening it reads the entry count from playerMove, loads the file text and draws
 * page 1. note_pre and note_next step between pages, and closing drops the text. button_flag
 * ignores page buttons until a page has finished drawing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

public class memory_des : MonoBehaviour {

    public GameObject memory_des_note;
    public Text[] skill_des_text = new Text[6];

    int memory_num;
    int des_index;
    int page_max_num = 6;
    int max_page_num;
    bool button_flag=false;
    bool button_flag1 = true;
    string memory_txt;

	void Start () {
        memory_des_note.SetActive(false);
        button_flag1 = true;
	}

    public void memory_des_note_open()
    {
        if(!GameManage.instance.game_action)
        {
            return;
        }
        if (!button_flag1)
        {
            return;
        }
        button_flag1 = false;
        memory_num = playerMove.instan.load_memory();
        des_index = 1;
        // Page count is the ceiling of memory_num / 6: 13 entries give 1 + 2 = 3 pages, 12 give 0
        // + 2 = 2, and 0 give none, so note_next never advances.
        if(memory_num % page_max_num > 0)
        {
            max_page_num = 1;
        }
        else
        {
            max_page_num = 0;
        }
        max_page_num += memory_num / page_max_num;
        // button_flag stays false until a page has been drawn, so the page buttons do nothing
        // until the first page is ready.
        button_flag = false;
        string path = Application.streamingAssetsPath + "/gameData.xml";
        WWW m_file = new WWW(path);
        // Loops on the calling thread until the request completes, so the text is present before
        // page 1 is drawn.
        while (!m_file.isDone)
        {
        }
        memory_txt = m_file.text;
        m_file = null;
        memory_des_note.SetActive(true);
        button_flag1 = true;
        show_des_page(des_index);
    }

    public void memory_des_note_close()
    {
        memory_txt = null;
        memory_des_note.SetActive(false);
    }


    public void note_pre()
    {
        if (button_flag)
        {
            if (des_index > 1)
            {
                des_index--;
                button_flag = false;
                show_des_page(des_index);
            }
        }
    }

    public void note_next()
    {
        if (button_flag)
        {
            if (des_index < max_page_num)
            {
                des_index++;
                button_flag = false;
                show_des_page(des_index);
            }
        }
    }

    void note_des_clear(int i)
    {
        skill_des_text[i].text = string.Empty;
    }

    void show_des_page(int page)
    {
        // Page 3 starts at entry 12. Slots past the last entry are emptied, so a short final page
        // shows nothing left from an earlier page.
        int s_id = (page-1)*page_max_num;
        for (int i = 0; i < page_max_num; i++)
        {
            if (s_id+i < memory_num)
            {
                skill_des_text[i].text = ReadXml(s_id + i);
            }
            else
            {
                note_des_clear(i);
            }
        }
        button_flag = true;
    }

    /// <summary>
    /// Parses the whole text on every call, takes the m_id-th child of the root memory element and
    /// joins its child elements' inner text in order.
    /// </summary>
    public string ReadXml(int m_id)
    {
        XmlDocument xml = new XmlDocument();
        // With no resolver, external resources named in the XML are not fetched.
        xml.XmlResolver = null;
        xml.LoadXml(memory_txt);

        XmlNodeList nodes = xml.SelectSingleNode("memory").ChildNodes;//获取memory下的所有子节点

        XmlNode first = nodes[m_id];
        string value = string.Empty;

        foreach (XmlElement element in first)
        {
            value += element.InnerText;
        }
        return value;
    }

}
