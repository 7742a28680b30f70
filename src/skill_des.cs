/*
 * Paged help panel that lists skills six per page with their sprite and description. Opening
 * counts the pages and renders page 1; the previous and next buttons move one page, and
 * button_flag blocks them until a page has been drawn.
 */
using UnityEngine;
using UnityEngine.UI;

public class skill_des : MonoBehaviour
{
    public GameObject skill_des_note;
    public Image[] skill_des_image = new Image[6];
    public Text[] skill_des_text = new Text[6];
    public Sprite skill_des_sprite_deult;
    private int skill_num;
    private int des_index;
    private int max_page_num;
    private int page_max_num = 6;
    private bool button_flag;
    // Start is called before the first frame update
    void Start()
    {
        skill_des_note.SetActive(false);
    }

    public void skill_des_note_open()
    {
        skill_num = SKILL_manager.skill_instance.skill_list.Length;
        des_index = 1;
        // Rounds the page count up: 14 skills give 14 % 6 = 2, so 1 + 2 = 3 pages, while 12 skills
        // give 0 + 2 = 2.
        if (skill_num % page_max_num > 0)
        {
            max_page_num = 1;
        }
        else
        {
            max_page_num = 0;
        }
        max_page_num += skill_num / page_max_num;
        button_flag = false;
        skill_des_note.SetActive(true);
        show_des_page(des_index);
    }
    public void skill_des_note_close()
    {
        skill_des_note.SetActive(false);
    }
    public void note_pre()
    {
        if (button_flag&&des_index > 1)
        {
            des_index--;
            button_flag = false;
            show_des_page(des_index);
        }
    }
    public void note_next()
    {
        if (button_flag&&des_index < max_page_num)
        {
            des_index++;
            button_flag = false;
            show_des_page(des_index);
        }
    }
    private void note_des_clear(int i)
    {
        skill_des_image[i].sprite = skill_des_sprite_deult;
        skill_des_text[i].text = string.Empty;
    }
    private void show_des_page(int page)
    {
        // Page 3 of 14 skills starts at index 12, filling slots 0 and 1 and resetting slots 2 to 5
        // to the default sprite and empty text. The image and text arrays must hold at least
        // page_max_num entries.
        int a = (page - 1) * page_max_num;
        for (int i = 0; i < page_max_num; i++)
        {
            if (a + i < skill_num)
            {
                skill_des_image[i].sprite = SKILL_manager.skill_instance.skill_list[a + i].img_sprite;
                skill_des_text[i].text = SKILL_manager.skill_instance.skill_list[a + i].skill_description();
            }
            else
            {
                note_des_clear(i);
            }
        }
        button_flag = true;
    }
}
