/*
 * Plays the home screen, runs, turns, guards, saving, menus, options and quitting through the
 * host's text commands. Each test builds a Play, which feeds it commands and fails if the engine
 * logs any error, and then checks the returned screen text together with the game singletons.
 * Persistence is tested by building a second Play on the first one's prefs file, which is read
 * again the way a restarted program reads it. Guard turns are detected by comparing sight markers,
 * since the guards draw them anew on every turn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Home screen, runs, turns, saving and menus, played through the host's commands.</summary>
public class StartTests
{
    /// <summary>
    /// The guard nearest the player by squared distance. First throws if the guard list is empty.
    /// </summary>
    static Enemy Nearest() =>
        Play.Gm.Enemy_list.OrderBy(e => (e.transform.position - Play.Player.transform.position).sqrMagnitude).First();

    /// <summary>The guards' sight markers, drawn anew each time the guards take a turn.</summary>
    static GameObject[] Sight() => Play.Gm.Enemy_list.SelectMany(e => e.eyeView).ToArray();

    [Fact]
    public void First_launch_shows_the_home_screen_with_the_story_and_no_continue()
    {
        // With storySeen false the story_save key is never written, so the home screen treats this
        // as a first launch.
        var play = new Play(storySeen: false);
        Assert.Contains("home_screen", play.Last);
        Assert.Contains("story_screen", play.Last);
        Assert.DoesNotContain("continue_button", play.Last);
        Assert.Contains("only its story button", play.Do("begin"));
    }

    [Fact]
    public void New_run_builds_floor_one_with_guards_towers_items_and_the_three_cast_slots()
    {
        var play = new Play();
        string screen = play.Do("begin");
        Assert.Contains("level: 第1关", screen);
        Assert.Contains("cast slots: skill_door skill_push skill_gun", screen);
        // On seed 1 the start cell is 11, the cell other tests assert after blocked taps and
        // restarts, so map_W is 10 on that floor.
        Assert.Equal(Play.Map.map_W + 1, Play.Player.map_id);
        Assert.Equal(6, Play.Gm.Enemy_list.Count);
        // Two objects carry eyeObj: these are the floor's towers, and Play.Quiet removes the same
        // objects.
        Assert.Equal(2, Engine.Objects.Count(o => o.GetComponent<eyeObj>() != null));
        Assert.Contains(Engine.Objects, o => o.layer == Layers.Item);
    }

    [Fact]
    public void A_tap_moves_one_cell_and_passes_the_turn_and_a_blocked_tap_does_nothing()
    {
        var play = new Play(1);
        play.Do("begin");
        var sight = Sight();
        // Tap 5 is blocked from cell 11: the player stays put, and the same marker objects show
        // that no guard turn ran.
        play.Do("tap 5");
        Assert.Equal(11, Play.Player.map_id);
        Assert.Equal(sight, Sight());

        // Tap 3 moves the player to 12. Once the guards have moved, the turn returns to the player
        // and new sight markers exist.
        play.Do("tap 3");
        Assert.Equal(12, Play.Player.map_id);
        Assert.True(Play.Gm.playerturn);
        Assert.NotEqual(sight, Sight());
    }

    [Fact]
    public void Bumping_an_unalerted_guard_stuns_it_but_an_alerted_guard_cannot_be_bumped()
    {
        var play = new Play(6);
        play.Do("begin");
        var guard = Nearest();
        while (Play.FaceTo(guard.map_id) < 0) play.StepToward(guard.map_id);
        guard.set_warn();
        play.Do("tap " + Play.FaceTo(guard.map_id));
        // A bump on an alerted guard leaves its stun at 0.
        Assert.Equal(0, guard.time_stun);

        guard.to_normal_active();
        play.Do("tap " + Play.FaceTo(guard.map_id));
        // Once the guard is back to normal, the same bump stuns it for 4 turns and makes it
        // pushable.
        Assert.Equal(4, guard.time_stun);
        Assert.True(guard.is_can_be_push);
    }

    [Fact]
    public void Skipping_hands_the_turn_to_the_guards()
    {
        var play = new Play(1);
        play.Do("begin");
        var sight = Sight();
        Assert.Contains("note: 跳过本回合！", play.Do("skip"));
        Assert.Equal(11, Play.Player.map_id);
        Assert.NotEqual(sight, Sight());
    }

    [Fact]
    public void A_guard_that_reaches_the_player_kills_and_restart_begins_a_new_run()
    {
        var play = new Play(1);
        play.Do("begin");
        var guard = Play.Gm.Enemy_list.First(e => e.GetType() == typeof(Enemy2));
        // The walk is capped at 20 steps and ends early when the game stops, which happens when
        // the Enemy2 guard reaches the player.
        for (int i = 0; i < 20 && !Play.Gm.Stop; i++) play.StepToward(guard.map_id);
        Assert.True(Play.Gm.Stop);
        Assert.All(Play.Gm.Enemy_list, e => Assert.True(e.danger || e.warn));
        Assert.Contains("game_over restart_button", play.Last);

        string screen = play.Do("restart");
        Assert.DoesNotContain("game_over", screen);
        Assert.False(Play.Gm.Stop);
        // Restart rebuilds the same seed's floor: start cell 11 again and six guards.
        Assert.Equal(11, Play.Player.map_id);
        Assert.Equal(6, Play.Gm.Enemy_list.Count);
    }

    [Fact]
    public void A_run_saved_at_the_door_continues_after_the_program_restarts()
    {
        var play = new Play(4);
        play.Do("begin");
        int exit = Play.Map.wOf.Count - Play.Map.map_W - 2;
        // The walk is capped at 40 steps and ends when the next-floor image appears at the door.
        for (int i = 0; i < 40 && !Play.Ui.next_img.activeSelf; i++) play.StepToward(exit);
        Assert.Contains("穿越第1道门", play.Last);
        play.Do("reward 2");
        // Floor numbers are saved 0-based, so passing the first door saves 1 and continue shows
        // level 2.
        Assert.Equal(1, PlayerPrefs.GetInt("lever_save"));

        // A new Play on the same prefs file stands for the program starting again, which is why
        // continue now appears.
        var again = new Play(4, prefs: play.Prefs);
        Assert.Contains("continue_button", again.Last);
        string screen = again.Do("continue");
        Assert.Contains("level: 第2关", screen);
        Assert.False(Play.Gm.pause);

        // Home works only from the pause menu. Slot and click without their expected arguments are
        // rejected as unknown commands.
        Assert.Contains("no home button", again.Do("home"));
        Assert.StartsWith("unknown command", again.Do("slot"));
        Assert.StartsWith("unknown command", again.Do("click 5"));
        screen = again.Do("pause", "home");
        Assert.Contains("home_screen", screen);
    }

    [Fact]
    public void Pause_stops_taps_and_the_log_pauses_and_lists_the_newest_note_first()
    {
        var play = new Play(1);
        play.Do("begin", "skip", "tap 3");
        Assert.Contains("pause_menu", play.Do("pause"));
        // While paused this tap is ignored, so the player stays on 12. After resume, tap 0 goes
        // back to 11.
        play.Do("tap 3");
        Assert.Equal(12, Play.Player.map_id);
        play.Do("resume", "tap 0");
        Assert.Equal(11, Play.Player.map_id);

        string log = play.Do("log");
        Assert.True(Play.Gm.pause);
        Assert.Contains("log_panel", log);
        // The note from the later move appears before the skip note, so the log lists the newest
        // entry first.
        Assert.True(Play.Ui.log_text.text.IndexOf("出草丛") < Play.Ui.log_text.text.IndexOf("跳过本回合"));
        play.Do("logclose");
        Assert.False(Play.Gm.pause);
        Assert.Contains("note_panel", play.Do("notes"));
        Assert.DoesNotContain("note_panel", play.Do("notesclose"));
    }

    [Fact]
    public void Options_toggle_difficulty_cycle_the_music_and_keep_the_volume()
    {
        var play = new Play();
        Assert.Contains("options: 简单 BGM1", play.Do("options"));
        Assert.Contains("困难", play.Do("difficulty"));
        Assert.Equal(1, PlayerPrefs.GetInt("difficult_save"));
        // The music setting has four states: two presses, then a third that reaches the no-music
        // state and stops playback, then a fourth that returns to BGM1.
        play.Do("bgm", "bgm");
        Assert.Contains("无BGM", play.Do("bgm"));
        Assert.False(Play.Gm.BGM_audio.isPlaying);
        Assert.Contains("BGM1", play.Do("bgm"));
        // A volume that does not parse is refused as an unknown command.
        Assert.StartsWith("unknown command", play.Do("volume abc"));
        play.Do("volume 0.25");
        Assert.Equal(0.25f, Play.Gm.BGM_audio.volume);

        // The second Play reloads the prefs, so the difficulty toggled above and the volume of
        // 0.25 must both survive.
        new Play(prefs: play.Prefs);
        Assert.Equal(1, Play.Gm.difficult);
        Assert.Equal(0.25f, Play.Gm.BGM_audio.volume);
    }

    [Fact]
    public void Quit_ends_the_program()
    {
        var play = new Play();
        play.Do("quit");
        Assert.True(Engine.QuitRequested);
    }
}
