/*
 * Tests ground items, chests and bag items on Play.Floor. Use mimics a pick-up with
 * skill_times_add, finds the bag slot that now holds the item, opens it and taps a face, so an
 * item can be used without walking to it. Drop puts any prefab on a cell. Results are read from
 * the screen text, the game notes, the player's and guards' fields, PlayerPrefs and the objects
 * left in Engine.Objects.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Ground items, chests and the bag, on a floor whose own guards and towers are taken away.</summary>
public class ItemTests
{
    static skill_obj Skill(int id) => SKILL_manager.skill_instance.skill_list[id];

    /// <summary>Puts an item in the bag as a pick-up does, opens the bag, picks it and taps the face
    /// (-1: the first face it offers).</summary>
    static string Use(Play play, int id, int face)
    {
        // The test fails here at once if skill_times_add reports false.
        Assert.True(Skill(id).skill_times_add());
        // Bag commands count slots from 1, so an id found at index 1 becomes "item 2". LastIndexOf
        // takes the highest index when the id fills several slots.
        int slot = Array.LastIndexOf(Play.Ui.space_skill_num, id) + 1;
        play.Do("bag", "item " + slot);
        // With face -1, the face is taken from the z of the first entry in select_list.
        return play.Do("tap " + (face < 0 ? (int)Play.Player.select_list[0].z : face));
    }

    static GameObject Drop(GameObject prefab, int cell) =>
        UnityEngine.Object.Instantiate(prefab, Play.Map.get_position_by_id(cell), Quaternion.identity);

    [Fact]
    public void Items_are_picked_up_stepped_through_and_dropped_and_a_full_bag_leaves_them()
    {
        var play = Play.Floor();
        var line = Play.Line(2);
        Play.PutPlayer(line[0]);
        Drop(Skill(4).resource_obj, line[1]);
        Drop(Skill(9).resource_obj, line[1]);
        // Both items lie on line[1]; stepping there is expected to show the stealth item first,
        // and next moves on to the bullet.
        Assert.Contains("underfoot: resource_stealth", play.Do("tap " + Play.FaceTo(line[1])));
        Assert.Contains("underfoot: resource_bullet", play.Do("next"));
        // Picking is expected to fill bag slot 1 with skill_power, after which the stealth item
        // lies underfoot and goes to slot 2.
        Assert.Contains("bag: skill_power empty", play.Do("pick"));
        Assert.Contains("underfoot: resource_stealth", play.Last);
        Assert.Contains("bag: skill_power skill_stealth empty", play.Do("pick"));
        Assert.Contains("underfoot: empty", play.Last);

        // Opening slot 1 without tapping is expected to offer a drop. Picking then empties the
        // slot and leaves exactly one item within 0.1 units of the player.
        play.Do("bag", "item 1");
        Assert.Contains("underfoot: drop", play.Last);
        Assert.Contains("bag: empty skill_stealth empty", play.Do("pick"));
        Assert.Equal(1, Engine.Objects.Count(o => o.layer == Layers.Item && (o.transform.position - Play.Player.transform.position).sqrMagnitude < 0.01f));

        // Seven more adds fill the bag and screen redraws it; a pick then gets the full-bag note
        // and leaves the item on the ground.
        for (int i = 0; i < 7; i++) Skill(5).skill_times_add();
        play.Do("screen");
        Assert.Contains("背包满", play.Do("pick"));
        Assert.Equal(1, Engine.Objects.Count(o => o.layer == Layers.Item && (o.transform.position - Play.Player.transform.position).sqrMagnitude < 0.01f));
    }

    [Fact]
    public void Chests_may_be_traps_unless_lucky_and_demon_chests_open_only_past_their_sin()
    {
        var play = Play.Floor();
        var box = Play.Map.resource_box.First(b => b.tag == "resource_box");
        bool trapped = false;
        // Chests trap at random, so up to twenty are opened until one poisons; the test fails only
        // if all twenty miss.
        for (int i = 0; i < 20 && !trapped; i++)
        {
            Drop(box, Play.Player.map_id);
            Play.Player.check_thing();
            play.Do("pick");
            trapped = Play.Player.poisoning_turn > 0;
        }
        Assert.True(trapped);

        Play.Player.dis_poisoning();
        for (int i = 0; i < 20; i++)
        {
            Drop(box, Play.Player.map_id);
            Play.Player.check_thing();
            // Lucky_value 3 is set before each pick and must keep every one of the twenty chests
            // from poisoning.
            Play.Player.Lucky_value = 3;
            play.Do("pick");
            Assert.Equal(0, Play.Player.poisoning_turn);
        }

        play = Play.Floor();
        var demon = Drop(Play.Map.resource_box.First(b => b.tag == "resource_box_e"), Play.Player.map_id);
        play.Do("wait 2");
        Play.Player.check_thing();
        // The demon chest refuses to open while sin is too low and stays; with enemy_skill_num set
        // to 2, a pick opens it and it is destroyed.
        Assert.Contains("恶魔宝箱！罪恶值超过2", Play.Ui.UI_game_note.text);
        play.Do("pick");
        Assert.Contains("罪恶值不足", Play.Ui.UI_game_note.text);
        Assert.True(demon != null);
        Play.Gm.enemy_skill_num = 2;
        play.Do("pick", "wait 2");
        Assert.True(demon == null);
    }

    [Fact]
    public void Bag_items_on_the_player_stealth_antidote_invincible_potion_de_ice_memory_and_sin_scroll()
    {
        var play = Play.Floor();
        Use(play, 4, 0);
        // Stealth is expected to last three turns and halve the sprite's alpha.
        Assert.Equal(3, Play.Player.stealth_turn);
        Assert.Equal(0.5f, Play.Player.player_sprite.color.a);
        Play.Player.poisoning(3);
        Use(play, 5, 0);
        Assert.Equal(0, Play.Player.poisoning_turn);
        Use(play, 6, 0);
        Assert.Equal(3, Play.Player.unrivalled_turn);
        Play.Player.power = 5;
        // Item 9 is expected to raise power from 5 to 6, but at 7 it leaves power at 7.
        Use(play, 9, 0);
        Assert.Equal(6, Play.Player.power);
        Play.Player.power = 7;
        Use(play, 9, 0);
        Assert.Equal(7, Play.Player.power);
        Play.Player.ice(3);
        Use(play, 12, 0);
        Assert.Equal(0, Play.Player.ice_turn);
        Use(play, 13, 0);
        Assert.Equal(1, PlayerPrefs.GetInt("memory_save"));
        // With enemy_skill_num at 5, merely adding item 17 is expected to show sin 0, so this item
        // acts when added, without being used from the bag.
        Play.Gm.enemy_skill_num = 5;
        Assert.True(Skill(17).skill_times_add());
        Assert.Contains("sin: 0", play.Do("screen"));
    }

    [Fact]
    public void Bag_items_on_guards_circles_fury_swap_and_forget()
    {
        // Each tuple gives the item id, whether a corpse is expected and whether a stun is
        // expected. Items 3 and 10 should kill the guard drawn toward the player, 10 leaving a
        // corpse, and item 11 should stun it; each round gets a new floor.
        foreach (var (id, corpse, stun) in new[] { (3, false, false), (10, true, false), (11, false, true) })
        {
            var floor = Play.Floor();
            var cells = Play.Line(3);
            Play.PutPlayer(cells[0]);
            Use(floor, id, Play.FaceTo(cells[1]));
            var walker = Play.PutGuard(1, cells[2]);
            floor.Do("wait 2");
            // receive_danger hands the guard the player's cell; the skip and 70 waits give it time
            // to act before the outcome is checked.
            walker.receive_danger(Play.Player.transform.position, cells[0]);
            floor.Do("skip", "wait 70");
            Assert.Equal(stun, walker != null && walker.time_stun > 0);
            Assert.Equal(!stun, walker == null);
            Assert.Equal(corpse, Engine.Objects.Any(o => o.GetComponent<die_enemy>() != null));
        }

        var play = Play.Floor();
        var line = Play.Line(3);
        Play.PutPlayer(line[0]);
        int face = Play.FaceTo(line[1]);
        var near = Play.PutGuard(1, line[1]);
        play.Do("wait 2");
        // Item 7 used on the adjacent guard is expected to kill it at once.
        Use(play, 7, face);
        Assert.True(near.is_die);
        play.Do("skip");

        var far = Play.PutGuard(1, line[2]);
        play.Do("wait 2");
        // Item 19 is expected to swap the player with the guard two cells away, alert the guard
        // and use up the item's only charge.
        Use(play, 19, face);
        Assert.Equal(line[0], far.map_id);
        Assert.Equal(line[2], Play.Player.map_id);
        Assert.True(far.warn);
        Assert.Equal(0, Skill(19).times);

        far.receive_danger(Play.Player.transform.position, line[2]);
        // Item 22 is expected to clear the guard's danger and stun it for three turns.
        Use(play, 22, 0);
        Assert.False(far.danger);
        Assert.Equal(3, far.time_stun);
    }

    [Fact]
    public void Flying_crosses_two_cells_over_water_and_the_lamp_clears_fog()
    {
        var play = Play.At(1, black: 1);
        int fogged = Engine.Objects.Count(o => o.layer == Layers.Fog);
        // The lamp, used on the first face offered, is expected to remove some fog objects within
        // two waits.
        Use(play, 16, -1);
        play.Do("wait 2");
        Assert.True(Engine.Objects.Count(o => o.layer == Layers.Fog) < fogged);

        // Needs water with road on two opposite sides; item 8 used from one side should land the
        // player on the other, two cells on, with the game still running.
        int water = Enumerable.Range(0, 120).First(w => Play.On(w).Any(o => o.GetComponent<water_die>() != null)
            && Enumerable.Range(0, 6).Any(f => Play.Map.is_road(Play.Map.get_map_id_by_face(w, f)) && Play.Map.is_road(Play.Map.get_map_id_by_face(w, (f + 3) % 6))));
        int f2 = Enumerable.Range(0, 6).First(f => Play.Map.is_road(Play.Map.get_map_id_by_face(water, f)) && Play.Map.is_road(Play.Map.get_map_id_by_face(water, (f + 3) % 6)));
        Play.PutPlayer(Play.Map.get_map_id_by_face(water, (f2 + 3) % 6));
        Use(play, 8, f2);
        Assert.Equal(Play.Map.get_map_id_by_face(water, f2), Play.Player.map_id);
        Assert.False(Play.Gm.Stop);
    }
}
