/*
 * Tests the cast-slot skills on Play.Floor, the seed-6 first floor with its guards and towers
 * removed. Each test finds a straight row of plain cells with Play.Line, puts the player and a
 * guard on it, and then casts with slot or named commands and a tap toward a neighbour. Waiting
 * two turns after a guard is placed lets it settle before anything is cast at it. The tests then
 * check power, guard positions and stun, cell blocking and notes, turn by turn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Cast-slot skills on a floor whose own guards and towers are taken away.</summary>
public class SkillTests
{
    /// <summary>
    /// The guard is stunned for 9 turns, so it stays on its cell and the bomb can reach it several
    /// turns later.
    /// </summary>
    static Enemy Stunned(Play play, int cell)
    {
        var guard = Play.PutGuard(1, cell);
        play.Do("wait 2");
        guard.stun(9);
        return guard;
    }

    [Fact]
    public void Fireball_kills_a_guard_two_cells_away_for_one_power_and_teleport_costs_two()
    {
        var play = Play.Floor();
        var line = Play.Line(3);
        Play.PutPlayer(line[0]);
        var guard = Play.PutGuard(1, line[2]);
        play.Do("wait 2");
        // Tapping toward line[1] aims along the row, so the fireball reaches the guard on line[2].
        string screen = play.Do("fire", "tap " + Play.FaceTo(line[1]));
        Assert.Contains("power: power6", screen);
        // The comparison with null is true once the guard's object has been destroyed. It does not
        // mean the reference was cleared.
        Assert.True(guard == null);
        Assert.Equal(1, Play.Gm.enemy_skill_num);

        play.Do("door", "tap " + Play.FaceTo(line[1]));
        Assert.Equal(line[2], Play.Player.map_id);
        Assert.Equal(Play.Map.get_position_by_id(line[2]), Play.Player.transform.position);
        // Power drops from 6 after the fireball to 4, so the teleport costs two and it lands two
        // cells along the row.
        Assert.Equal(4, Play.Player.power);
    }

    [Fact]
    public void A_bomb_blows_up_its_neighbours_after_three_turns_and_an_earth_wall_blocks_for_three()
    {
        var play = Play.Floor();
        var line = Play.Line(4);
        Play.PutPlayer(line[0]);
        var guard = Stunned(play, line[3]);
        // Skill ids 15 and 18 go into slot indexes 0 and 1, which the "slot 1" and "slot 2"
        // commands then pick.
        Play.Ui.OF_skill_spacing(15, 0);
        Play.Ui.OF_skill_spacing(18, 1);
        int face = Play.FaceTo(line[1]);
        // The first tap steps onto line[1], and the bomb then goes onto line[2], next to the
        // stunned guard on line[3].
        play.Do("tap " + face, "slot 1", "tap " + face);
        Assert.Contains("放置炸弹", Play.Ui.UI_game_note.text);
        // (face + 3) % 6 is the opposite face, for example 1 to 4, so the player steps back to
        // line[0] and then raises the wall on line[1].
        play.Do("tap " + (face + 3) % 6, "slot 2", "tap " + face);
        Assert.Equal(5, Play.Player.power);
        Assert.False(Play.Map.is_move(line[1], false));
        // Because the wall blocks line[1], this tap does not move the player.
        play.Do("tap " + Play.FaceTo(line[1]));
        Assert.Equal(line[0], Play.Player.map_id);

        play.Do("skip", "skip");
        Assert.True(guard == null);
        Assert.False(Play.Map.is_move(line[1], false));
        play.Do("skip");
        Assert.True(Play.Map.is_move(line[1], false));
    }

    [Fact]
    public void Shield_charge_stuns_and_knocks_back_and_the_crossbow_holds_one_arrow()
    {
        var play = Play.Floor();
        var line = Play.Line(3);
        Play.PutPlayer(line[0]);
        var guard = Play.PutGuard(1, line[1]);
        play.Do("wait 2");
        guard.receive_danger(Play.Player.transform.position, line[0]);
        Play.Ui.OF_skill_spacing(20, 0);
        Play.Ui.OF_skill_spacing(14, 1);
        Play.Player.ice(3);
        // The charge pushes the guard from line[1] to line[2] and moves the player into the cell
        // it left.
        play.Do("slot 1", "tap " + Play.FaceTo(line[1]));
        Assert.Equal(line[2], guard.map_id);
        Assert.Equal(line[1], Play.Player.map_id);
        Assert.True(guard.time_stun > 0);
        Assert.Equal(6, Play.Player.power);
        // The charge with its knock-back is one turn.
        Assert.Equal(2, Play.Player.ice_turn);

        // Seeding Random here fixes whatever chance the crossbow shots depend on, so the two shots
        // always play out the same way.
        Random.InitState(3);
        play.Do("slot 2", "tap " + Play.FaceTo(line[2]));
        Assert.Contains("skill_crossbow_empty", play.Do("screen"));
        // The second shot finds the crossbow empty and only shows a note. The arrow fired earlier
        // is left as a resource object that can be picked up.
        play.Do("slot 2", "tap " + Play.FaceTo(line[2]));
        Assert.Contains("没有箭", Play.Ui.UI_game_note.text);
        Assert.Contains(Engine.Objects, o => o.tag == "resource_arrow");
    }

    [Fact]
    public void Passives_give_luck_refill_power_once_a_floor_and_hide_the_player_by_a_wall()
    {
        var play = Play.Floor();
        Play.Ui.OF_skill_spacing(21, 0);
        Play.Ui.OF_skill_spacing(24, 1);
        Play.Ui.OF_skill_spacing(25, 2);
        Play.Player.power = 3;
        play.Do("skip");
        // Skip passes the first turn with slots 21, 24 and 25 filled, and the passives raise luck
        // to 2 and power from 3 to 7.
        Assert.Equal(2, Play.Player.Lucky_value);
        Assert.Equal(7, Play.Player.power);
        Play.Player.power = 3;
        play.Do("skip");
        // The refill does not happen again on the same floor, so power stays at 3 and the player
        // is hidden instead.
        Assert.Equal(3, Play.Player.power);
        Assert.True(Play.Player.stealth_flag1);
    }
}
