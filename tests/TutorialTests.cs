/*
 * Tests the tutorial, started from a first launch where the story has not been seen. One test
 * replays a scripted command file to the end of the tutorial, then checks that reteach starts it
 * again. The other test checks by hand which screen clicks move the tutorial on, that the exit
 * refuses to work before the last step, and how its own pause menu leaves the tutorial.
 */
using System.IO;
using System.Linq;
using Xunit;

public class TutorialTests
{
    /// <summary>
    /// The command file sits next to the test assembly and holds one host command per line.
    /// </summary>
    static string[] Commands() =>
        File.ReadAllLines(Path.Combine(Path.GetDirectoryName(typeof(TutorialTests).Assembly.Location), "tutorial.commands"));

    [Fact]
    public void The_tutorial_plays_from_the_story_screen_to_its_exit_and_can_be_replayed()
    {
        var play = new Play(storySeen: false);
        var commands = Commands();
        // Every line but the last is played, and the assertions below check the state those
        // commands leave.
        foreach (var c in commands.Take(commands.Length - 1)) play.Do(c);
        Assert.Equal(27, teach_manager.t_instance.teach_step);
        Assert.Contains("home_screen", play.Last);
        Assert.Equal(1, UnityEngine.PlayerPrefs.GetInt("story_save"));

        // Reteach starts the tutorial again at step 1 and leaves the home screen.
        Assert.Contains("试着走到红色光标处", play.Do("reteach"));
        Assert.Equal(1, teach_manager.t_instance.teach_step);
        Assert.DoesNotContain("home_screen", play.Last);
    }

    [Fact]
    public void Only_clicks_between_the_ui_bands_continue_the_exit_waits_for_the_last_step_and_the_pause_menu_leaves()
    {
        var play = new Play(storySeen: false);
        play.Do("story", "tap 3", "tap 3", "tap 2");
        Assert.Equal(1, teach_manager.t_instance.teach_step);
        // Clicks at y 100 and y 1800 fall on the UI bands, so they do not move the step on.
        play.Do("click 540 100", "click 540 1800");
        Assert.Equal(1, teach_manager.t_instance.teach_step);
        // A click at y 960 lies between the bands, and it moves the tutorial from step 1 to step
        // 3.
        play.Do("click 540 960");
        Assert.Equal(3, teach_manager.t_instance.teach_step);

        // Putting the player on cell 98 before step 27 makes the tap reach the exit early, so only
        // a note is shown and the tutorial keeps running.
        Play.PutPlayer(98);
        play.Do("tap 2");
        Assert.Equal("请完成教程！", Play.Ui.UI_game_note.text);
        Assert.True(Play.Gm.is_teach);

        Assert.Contains("pause_menu_tutorial", play.Do("pause"));
        play.Do("resume");
        Assert.False(Play.Gm.pause);
        // Exiting from the tutorial's pause menu goes to the home screen, which now offers a skip
        // button.
        string screen = play.Do("pause", "exittutorial");
        Assert.Contains("home_screen", screen);
        Assert.Contains("skip_button", screen);
    }
}
