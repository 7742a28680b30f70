/*
 * Tests guards, towers, corpses and shots on Play.Floor, with each actor placed by hand on a line
 * of plain cells from Play.Line. Guards are placed with PutGuard and given two waits to start,
 * then turned and alerted before the turn under test. Towers are instantiated from the map's
 * prefabs and started with init. Results are read from the player's state fields, the status text,
 * the guards' fields, or whether the game stopped.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Guards, towers, corpses and shots on a floor whose own guards and towers are taken away.</summary>
public class GuardTests
{
    /// <summary>A guard at the far end of a plain line, looking down it at the player.</summary>
    static Enemy Facing(Play play, int prefab, int[] line)
    {
        Play.PutPlayer(line[0]);
        var guard = Play.PutGuard(prefab, line[line.Length - 1]);
        // Turning from the last cell toward the next-to-last points the guard down the line at the
        // player, and receive_warn alerts it.
        play.Do("wait 2");
        guard.Face = Play.Face(line[line.Length - 1], line[line.Length - 2]);
        guard.receive_warn();
        return guard;
    }

    [Fact]
    public void Ranged_guards_shoot_fire_that_kills_ice_that_freezes_and_water_that_poisons()
    {
        var play = Play.Floor();
        // Prefab 5 is expected to freeze for three turns, prefab 2 to poison for two and cost
        // power, and prefab 8 to kill; each case gets a new floor.
        Facing(play, 5, Play.Line(3));
        Assert.Contains("states: frozen:3", play.Do("skip"));
        Assert.Equal(3, Play.Player.ice_turn);

        play = Play.Floor();
        Facing(play, 2, Play.Line(3));
        Assert.Contains("states: poisoned:2", play.Do("skip"));
        Assert.Equal(6, Play.Player.power);

        play = Play.Floor();
        Facing(play, 8, Play.Line(3));
        Assert.Contains("game_over", play.Do("skip"));
    }

    [Fact]
    public void Poison_drains_power_and_kills_at_zero_and_invincibility_stops_shots()
    {
        var play = Play.Floor();
        // At power 0, a single turn of poison is expected to stop the game.
        Play.Player.power = 0;
        Play.Player.poisoning(1);
        play.Do("skip");
        Assert.True(Play.Gm.Stop);

        play = Play.Floor();
        // Three turns of invincibility should absorb the killing shot; one turn passes, leaving 2.
        Play.Player.unrivalled(3);
        Facing(play, 8, Play.Line(3));
        play.Do("skip");
        Assert.False(Play.Gm.Stop);
        Assert.Equal(2, Play.Player.unrivalled_turn);
    }

    [Fact]
    public void A_guard_sees_the_open_cells_of_its_cone_but_not_the_walls()
    {
        var play = Play.Floor();
        // Picks a cell with cell % 10 == 1 where both the cell and cell - 10 are plain; for cell
        // 21, face 0 is expected to see cell 11 but neither 20 nor 30. Positions are compared
        // because eyeView holds objects, not cell ids.
        int cell = Enumerable.Range(0, 120).First(c => c % 10 == 1 && Play.Plain(c) && Play.Plain(c - 10));
        var guard = Play.PutGuard(1, cell);
        play.Do("wait 2");
        guard.Face = 0;
        guard.receive_warn();
        var seen = guard.eyeView.Select(m => m.transform.position).ToList();
        Assert.DoesNotContain(Play.Map.get_position_by_id(cell - 1), seen);
        Assert.DoesNotContain(Play.Map.get_position_by_id(cell + 9), seen);
        Assert.Contains(Play.Map.get_position_by_id(cell - 10), seen);
    }

    [Fact]
    public void A_watch_tower_reports_the_player_to_every_guard_and_hack_turns_it_off()
    {
        var play = Play.Floor();
        var line = Play.Line(3);
        Play.PutPlayer(line[0]);
        // A guard on the floor's last plain cell, far from the tower, should still learn the
        // player's cell from it.
        var far = Play.PutGuard(0, Enumerable.Range(0, 120).Where(Play.Plain).Last());
        var tower = Object.Instantiate(Play.Map.action_thing_obj[0], Play.Map.get_position_by_id(line[2]), Quaternion.identity).GetComponent<Monitor>();
        tower.init(line[2]);
        tower.Face = Play.Face(line[2], line[1]);
        play.Do("skip");
        // The tower is expected to have turned by one face during the turn.
        Assert.Equal(Play.Face(line[2], line[1]) + 1, tower.Face);
        Assert.True(far.danger);
        Assert.Equal(line[0], far.danger_map_id);

        Play.PutPlayer(line[1]);
        // Skill 23 is added and used from bag slot 1 toward the tower; five turns later the
        // tower's view is expected to be empty.
        SKILL_manager.skill_instance.skill_list[23].skill_times_add();
        play.Do("bag", "item 1", "tap " + Play.FaceTo(line[2]));
        Assert.Contains("植入病毒", Play.Ui.UI_game_note.text);
        for (int i = 0; i < 5; i++) play.Do("skip");
        Assert.Empty(tower.eyeView);
    }

    [Fact]
    public void A_sniper_tower_shoots_the_player_it_sees()
    {
        var play = Play.Floor();
        var line = Play.Line(3);
        Play.PutPlayer(line[0]);
        var tower = Object.Instantiate(Play.Map.action_thing_obj[2], Play.Map.get_position_by_id(line[2]), Quaternion.identity).GetComponent<sniperTower>();
        tower.init(line[2]);
        // (face + 5) % 6 is one face before the face toward the player, e.g. 0 becomes 5; the
        // tower is still expected to shoot in the next turn.
        tower.Face = (Play.Face(line[2], line[1]) + 5) % 6;
        Assert.Contains("game_over", play.Do("skip"));
    }

    [Fact]
    public void A_corpse_in_sight_alerts_the_guard_and_stunned_guards_and_corpses_pushed_into_water_go_under()
    {
        var play = Play.Floor();
        var line = Play.Line(2);
        var guard = Play.PutGuard(1, line[0]);
        play.Do("wait 2");
        // A corpse from the guard's own die_enemy prefab is put in front of it, and the guard is
        // returned to normal, so only the corpse can alert it.
        Object.Instantiate(guard.die_enemy, Play.Map.get_position_by_id(line[1]), Quaternion.identity);
        guard.Face = Play.Face(line[0], line[1]);
        guard.to_normal_active();
        play.Do("skip");
        Assert.True(guard.warn);

        play = Play.Floor();
        // Finds water with a plain cell beside it and a second plain cell beyond that on the same
        // side, opposite face f. The guard goes on the nearer cell and the player on the farther
        // one.
        int water = Enumerable.Range(0, 120).First(w => Play.On(w).Any(o => o.GetComponent<water_die>() != null)
            && Enumerable.Range(0, 6).Any(f => Play.Plain(Play.Map.get_map_id_by_face(w, (f + 3) % 6))
                && Play.Plain(Play.Map.get_map_id_by_face(Play.Map.get_map_id_by_face(w, (f + 3) % 6), (f + 3) % 6))));
        int face = Enumerable.Range(0, 6).First(f => Play.Plain(Play.Map.get_map_id_by_face(water, (f + 3) % 6))
            && Play.Plain(Play.Map.get_map_id_by_face(Play.Map.get_map_id_by_face(water, (f + 3) % 6), (f + 3) % 6)));
        int next = Play.Map.get_map_id_by_face(water, (face + 3) % 6);
        Play.PutPlayer(Play.Map.get_map_id_by_face(next, (face + 3) % 6));
        guard = Play.PutGuard(1, next);
        play.Do("wait 2");
        // The stunned guard pushed toward face is expected to drown: it leaves Enemy_list, is
        // destroyed, and the player moves into its cell.
        guard.stun(5);
        play.Do("push", "tap " + face);
        Assert.DoesNotContain(guard, Play.Gm.Enemy_list);
        Assert.True(guard == null);
        Assert.Equal(next, Play.Player.map_id);

        Play.PutPlayer(Play.Map.get_map_id_by_face(next, (face + 3) % 6));
        // The corpse's map_id is set by hand to its cell; pushed the same way, it is expected to
        // vanish from Engine.Objects.
        Object.Instantiate(Play.Map.enemy_obj[1].GetComponent<Enemy>().die_enemy, Play.Map.get_position_by_id(next), Quaternion.identity)
            .GetComponent<die_enemy>().map_id = next;
        play.Do("push", "tap " + face);
        Assert.DoesNotContain(Engine.Objects, o => o.GetComponent<die_enemy>() != null);
    }
}
