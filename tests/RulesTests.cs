/*
 * Tests the map rules on their own, each on the scene a fresh Play builds. The first test
 * regenerates twenty seeded layouts on one scene and walks the path-finding field outward from the
 * entrance. The second test lays out a uniform teaching map and checks which neighbour the path
 * finder picks, first on a clear map and then with an occupied cell in the way. The last test uses
 * a small movObj subclass to check how points around a piece are sorted into its six faces.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapRulesTests
{
    [Fact]
    public void Every_generated_floor_has_its_exit_reachable_from_the_entrance()
    {
        // One Play is enough here: each seed clears and rebuilds the map on the same scene, so no
        // generated layout carries over into the next.
        var play = new Play();
        for (int seed = 1; seed <= 20; seed++)
        {
            // Seeding Unity's Random before creatdun makes each of the twenty layouts repeatable,
            // and seed % 3 cycles creatdun's argument through 0, 1 and 2.
            Random.InitState(seed);
            Play.Map.clear_map();
            Play.Map.creatdun(seed % 3);
            // The exit id uses the same formula as the saved-run test in StartTests, so both tests
            // aim at the same cell.
            int entrance = Play.Map.get_a_position_for_player(), exit = Play.Map.wOf.Count - Play.Map.map_W - 2;
            // Items are placed on road cells: each at most once, never on the entrance.
            Assert.Equal(Play.Map.road.Distinct().Count(), Play.Map.road.Count);
            Assert.DoesNotContain(entrance, Play.Map.road);
            // The table is reset before it is filled from the entrance, the same order the
            // path-finding test below keeps for each of its passes.
            Play.Map.init_map_path_finding();
            Play.Map.creat_map_path_finding(entrance);
            // The exit cell blocks moves, so one of its neighbours must be reached.
            Assert.Contains(Enumerable.Range(0, 6), f => Play.Map.map_path_finding[Play.Map.get_map_id_by_face(exit, f)] >= -1);
        }
    }

    [Fact]
    public void Path_finding_steps_toward_the_target_and_prefers_going_around_occupied_cells()
    {
        new Play();
        var m = Play.Map;
        m.clear_map();
        // A 120-cell map with every cell set to 2 gives the path finder open ground with no walls.
        m.teach_creatdun(new int[120].Select(_ => 2).ToArray());
        int target = 55, from = 35;
        m.init_map_path_finding();
        m.creat_map_path_finding(target);
        m.select_path(from);
        // 45 lies between 35 and 55 on this grid, so on open ground the first step goes straight
        // through it.
        Assert.Equal(45, m.get_map_id_by_face(from, m.get_path_finding_id(from)));

        // An occupant on that cell costs 9, so the step goes around it, still one cell nearer.
        m.wOf[45] = 8;
        m.init_map_path_finding();
        m.creat_map_path_finding(target);
        m.select_path(from);
        int next = m.get_map_id_by_face(from, m.get_path_finding_id(from));
        // Either side cell is accepted, because both are one cell nearer the target and the test
        // does not fix which of the two wins.
        Assert.Contains(next, new[] { 44, 36 });
    }
}

public class FaceRulesTests
{
    class Piece : movObj
    {
        /// <summary>
        /// The subclass only exposes the two movObj members. Sector always measures from the
        /// origin, so a point's offset decides its face.
        /// </summary>
        public int Sector(Vector3 at) => MovePoint(at, Vector3.zero);
        public Vector3 Step(int face) => facepoint(face);
    }

    [Fact]
    public void A_point_toward_each_neighbour_falls_in_that_face_and_one_straight_above_in_none()
    {
        var piece = new Piece();
        for (int face = 0; face < 6; face++)
            Assert.Equal(face, piece.Sector(piece.Step(face)));
        // These two points sit on either side of the border between faces 3 and 2: raising y from
        // 0.5 to 0.6 moves the point into face 2.
        Assert.Equal(3, piece.Sector(new Vector3(1f, 0.5f, 0f)));
        Assert.Equal(2, piece.Sector(new Vector3(1f, 0.6f, 0f)));
        // A point straight above the piece lies in no face, so the result is -1.
        Assert.Equal(-1, piece.Sector(new Vector3(0f, 1f, 0f)));
    }
}
