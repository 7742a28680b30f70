/*
 * Drives the game through Play's text commands, each Do returning screen text that the asserts
 * search, to check paging in the skill book, memory scrolls unlocking letters, and the s1, s2 and
 * xml data scenes. A new Play is built for each scene, and Play.Last is read where a command's own
 * answer was not kept.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The skill book, the memory letters and the data-storage sample scenes.</summary>
public class BookTests
{
    [Fact]
    public void The_skill_book_pages_the_26_skills_six_at_a_time()
    {
        var play = new Play();
        Assert.Contains("skill book: skill_gun 火球术", play.Do("skills"));
        // Four pages forward from the first: 26 skills at six a page fill pages of 6, 6, 6, 6 and
        // 2, so the fifth page ends with the four empty slots the next assert expects.
        for (int i = 0; i < 4; i++) play.Do("skillsnext");
        Assert.Contains("skill book: skill_pas_power 加能量被动，进入新关卡加满能量！ | skill_pas_steeath", play.Last);
        Assert.Contains("| empty  | empty  | empty  | empty ", play.Last);
        // Paging past the last page is expected to give an empty answer rather than a new screen.
        Assert.Equal("", play.Do("skillsnext"));
        Assert.Contains("skill book: skill_creat_wall", play.Do("skillsprev"));
        Assert.Contains("skill book: (closed)", play.Do("skillsclose"));
    }

    [Fact]
    public void The_letters_show_the_memories_unlocked_by_memory_scrolls()
    {
        var play = new Play();
        play.Do("begin");
        for (int i = 0; i < 2; i++)
        {
            // Adds one memory scroll, skill 13, as a pick-up would, then uses it from bag slot 1
            // with face 0; two rounds should unlock the two letters checked below.
            SKILL_manager.skill_instance.skill_list[13].skill_times_add();
            play.Do("bag", "item 1", "tap 0");
        }
        Assert.Contains("回想起一些事情", Play.Ui.UI_game_note.text);
        play.Do("home");
        Assert.Contains("letters: Memory 1(placeholder text of memory 1) | Memory 2(placeholder text of memory 2)", play.Do("letters"));
        // Once the closed-book line is stripped, no other mention of letters may remain on the
        // screen.
        Assert.DoesNotContain("letters", play.Do("lettersclose").Replace("letters: (closed)", ""));
    }

    [Fact]
    public void Scene_s1_stores_a_story_that_s2_shows_and_xmlSave_reads_the_story_of_an_id()
    {
        var play = new Play(scene: "s1");
        // Field 1 gets the story and the button labelled 提交数据 is pressed; the test expects a
        // switch to scene s2 that shows that story.
        play.Do("type 1 a story", "press 提交数据");
        Assert.Equal("s2", Engine.CurrentScene);
        Assert.Contains("剧情：a story", play.Last);
        play.Do("press 返回场景");
        Assert.Equal("s1", Engine.CurrentScene);

        play = new Play(scene: "xml");
        // Opening the xml scene is expected to write story.xml into Application.dataPath before
        // any command runs.
        Assert.True(File.Exists(Path.Combine(Application.dataPath, "story.xml")));
        Assert.Contains(",Memory 1,(placeholder text of memory 1)", play.Do("press 显示数据"));
        // An unknown id: the file reader answers with the file's path.
        Assert.Contains("gameData.xml", play.Do("type 0 9", "press 显示数据"));
        // A main-scene command is answered, and quit ends the run.
        Assert.StartsWith("unknown command", play.Do("skip"));
        // Engine.QuitRequested is the flag Application.Quit sets.
        play.Do("quit");
        Assert.True(Engine.QuitRequested);
    }
}
