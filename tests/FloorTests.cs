/*
 * Checks terrain and floor flow on floors loaded with Play.At: grass hiding, ice sliding, fire
 * vents, the door's reward screen, the saved run that giving up writes to PlayerPrefs, fog and
 * power from difficulty and sin, and the last door. The helpers search cells 0 to 119 for tiles
 * carrying a given component next to a plain cell, and ThroughTheDoor walks the player onto the
 * door. Tests therefore locate their terrain at run time instead of fixing cell ids.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Terrain, doors and floors: saved runs continued at a given floor, guards and towers taken away.</summary>
public class FloorTests
{
    /// <summary>
    /// Gives the first cell among 0 to 119 that holds an object with component T and has at least
    /// one plain neighbour among its six faces; First throws if the floor has none.
    /// </summary>
    static int With<T>() where T : Component =>
        Enumerable.Range(0, 120).First(c => Play.On(c).Any(o => o.GetComponent<T>() != null)
            && Enumerable.Range(0, 6).Any(f => Play.Plain(Play.Map.get_map_id_by_face(c, f))));

    /// <summary>
    /// Gives the first plain neighbour, a cell the player can be put on and step from onto the
    /// given cell.
    /// </summary>
    static int PlainBeside(int cell) =>
        Enumerable.Range(0, 6).Select(f => Play.Map.get_map_id_by_face(cell, f)).First(Play.Plain);

    /// <summary>Walks onto the door from a plain cell beside it.</summary>
    static string ThroughTheDoor(Play play)
    {
        // The door cell is derived from the map's cell count and row width; the player is put on
        // its first road neighbour and taps the face pointing at it, and the resulting screen is
        // returned.
        int exit = Play.Map.wOf.Count - Play.Map.map_W - 2;
        Play.PutPlayer(Enumerable.Range(0, 6).Select(f => Play.Map.get_map_id_by_face(exit, f)).First(Play.Map.is_road));
        return play.Do("tap " + Play.FaceTo(exit));
    }

    [Fact]
    public void Grass_hides_the_player_from_guards()
    {
        var play = Play.At(1);
        int grass = With<brush_stealth>();
        Play.PutPlayer(PlainBeside(grass));
        Assert.Contains("草丛隐身", play.Do("tap " + Play.FaceTo(grass)));
        // The guard goes on the last plain neighbour of the grass, while the player stands inside
        // the grass itself.
        int beside = Enumerable.Range(0, 6).Select(f => Play.Map.get_map_id_by_face(grass, f)).Where(Play.Plain).Last();
        var guard = Play.PutGuard(1, beside);
        // Two waits let the new guard start before it is turned toward the grass and alerted; the
        // same order recurs in the guard tests.
        play.Do("wait 2");
        guard.Face = Play.Face(beside, grass);
        // Even while alerted and looking straight at the grass, the guard is expected not to enter
        // danger after a turn.
        guard.receive_warn();
        play.Do("skip");
        Assert.False(guard.danger);
    }

    [Fact]
    public void Ice_slides_the_player_on_along_its_step()
    {
        var play = Play.At(4);
        // (f + 3) % 6 is the face opposite f on these six-sided cells, e.g. face 1 is opposite
        // face 4, so this finds ice with plain cells on two opposite sides: one to step from and
        // one to slide onto.
        int ice = Enumerable.Range(0, 120).First(c => Play.On(c).Any(o => o.GetComponent<ice_smooth>() != null)
            && Enumerable.Range(0, 6).Any(f => Play.Plain(Play.Map.get_map_id_by_face(c, f)) && Play.Plain(Play.Map.get_map_id_by_face(c, (f + 3) % 6))));
        int face = Enumerable.Range(0, 6).First(f => Play.Plain(Play.Map.get_map_id_by_face(ice, f)) && Play.Plain(Play.Map.get_map_id_by_face(ice, (f + 3) % 6)));
        Play.PutPlayer(Play.Map.get_map_id_by_face(ice, (face + 3) % 6));
        Assert.Contains("冰滑", play.Do("tap " + face));
        int beyond = Play.Map.get_map_id_by_face(ice, face);
        Assert.Equal(beyond, Play.Player.map_id);
        // Both the cell id and the transform must match the cell beyond, so the slide has to move
        // the object as well as its map position.
        Assert.Equal(Play.Map.get_position_by_id(beyond), Play.Player.transform.position);
    }

    [Fact]
    public void A_fire_vent_marks_the_player_beside_it_then_strikes_if_the_player_stays()
    {
        var play = Play.At(8);
        int vent = With<fire_die>();
        Play.PutPlayer(PlainBeside(vent));
        // Skips up to 40 turns until a flame_warn object appears; the game must not have stopped
        // yet, and the next turn is expected to end it.
        for (int i = 0; i < 40 && !Engine.Objects.Any(o => o.name.StartsWith("flame_warn")); i++) play.Do("skip");
        Assert.False(Play.Gm.Stop);
        Assert.Contains("game_over", play.Do("skip"));
    }

    [Fact]
    public void The_door_offers_two_rewards_and_giving_up_goes_on_to_the_next_floor_saved()
    {
        var play = Play.At(1);
        // Cast slot 1 is emptied first so the saved run below has an empty slot to reload.
        Play.Ui.OF_skill_space_clear(1);
        string screen = ThroughTheDoor(play);
        Assert.Contains("reward: 穿越第2道门", screen);
        Assert.Contains("give_up_confirm", play.Do("giveup"));
        screen = play.Do("giveupyes");
        Assert.Contains("level: 第3关", screen);
        // Giving up saves the run; GetInt reads the values back and would return 0 for a missing
        // key.
        Assert.Equal(2, PlayerPrefs.GetInt("lever_save"));
        Assert.Equal(5, PlayerPrefs.GetInt("power_save"));

        // A cast slot saved empty loads empty.
        Assert.Contains("cast slots: skill_gun empty skill_push", new Play(6, prefs: play.Prefs).Do("continue"));
    }

    [Fact]
    public void Doors_4_and_8_offer_one_skill_from_each_half_and_an_active_reward_goes_to_the_chosen_cast_slot()
    {
        ThroughTheDoor(Play.At(7));
        var list = Play.Gm.skill_id_list;
        // From this door the two offers are expected to come one from each half of skill_id_list.
        Assert.Contains(Play.Ui.reward_space_num[0], list.Take(list.Length / 2));
        Assert.Contains(Play.Ui.reward_space_num[1], list.Skip(list.Length / 2));

        var play = Play.At(3);
        ThroughTheDoor(play);
        // Here the last three entries are left out before halving: with 26 entries, (26 - 3) / 2 =
        // 11, so the halves are entries 0 to 10 and 11 to 22.
        Assert.Contains(Play.Ui.reward_space_num[0], list.Take((list.Length - 3) / 2));
        Assert.Contains(Play.Ui.reward_space_num[1], list.Take(list.Length - 3).Skip((list.Length - 3) / 2));
        int offered = Play.Ui.reward_space_num[0];
        Assert.True(SKILL_manager.skill_instance.skill_list[offered].is_skill);
        // Putting the offered skill in slot 2 first makes the choice of that slot draw the
        // duplicate note. After the slot is cleared, confirming again is expected to place the
        // skill, which is read back at index 1 of space_OF_skill_num.
        Play.Ui.OF_skill_spacing(offered, 2);
        play.Do("reward 1", "choose 2", "confirm");
        Assert.Contains("你已存在此技能", Play.Ui.UI_select_note.text);
        Play.Ui.OF_skill_space_clear(2);
        string screen = play.Do("confirm");
        Assert.Equal(offered, Play.Ui.space_OF_skill_num[1]);
        Assert.Contains("level: 第5关", screen);
    }

    [Fact]
    public void Too_much_sin_turns_on_fog_and_easy_difficulty_gives_power_and_a_higher_limit()
    {
        // Sin 10 at difficulty 1 is expected to turn fog on and leave power 5; at difficulty 0 the
        // same sin leaves fog off and gives power 7.
        var play = Play.At(1, difficulty: 1, sin: 10);
        ThroughTheDoor(play);
        play.Do("giveup", "giveupyes");
        Assert.Equal(1, Play.Gm.is_black);
        Assert.Contains(Engine.Objects, o => o.layer == Layers.Fog);
        Assert.Equal(5, Play.Player.power);

        play = Play.At(1, difficulty: 0, sin: 10);
        ThroughTheDoor(play);
        play.Do("giveup", "giveupyes");
        Assert.Equal(0, Play.Gm.is_black);
        Assert.Equal(7, Play.Player.power);
    }

    [Fact]
    public void The_last_door_shows_success_and_deletes_the_save()
    {
        var play = Play.At(11);
        string screen = ThroughTheDoor(play);
        Assert.Contains("success_screen", screen);
        // 0 is also GetInt's default, so this holds whether the key was deleted or set to 0; the
        // home screen must then offer no continue button.
        Assert.Equal(0, PlayerPrefs.GetInt("lever_save"));
        Assert.DoesNotContain("continue_button", play.Do("home"));
    }
}
