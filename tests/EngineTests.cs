/*
 * Plays the engine level (scene 2) through the example host, using the recorded "engine" moves or
 * a prefix of them, then checks the printed log and the live EngineManager singleton. The full
 * playthrough reads stage changes out of the log. The other tests cut the moves just before a
 * chosen line with MovesBefore and add moves that break the script. They check that a tool used
 * out of turn or a wire dropped on the wrong socket leaves everything as it was, and that a
 * spanner leaving a valve mid-turn still finishes it.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EngineTests
{
    // The engine moves up to (not including) the first line that starts with `move`.
    static string MovesBefore(string move)
    {
        string moves = Game.Moves("engine");
        // IndexOf finds the line break before the move, and +1 keeps that break, so the prefix
        // ends on a whole line: for "a\ndrag RedWire x\n" the index is 1 and the result is "a\n".
        // A missing move gives -1 + 1 = 0, an empty prefix. A move on the very first line is never
        // matched, because no break comes before it.
        return moves.Substring(0, moves.IndexOf("\n" + move) + 1);
    }

    [Fact]
    public void PlaythroughGoesThroughEveryToolAndFillsTheMeter()
    {
        string output = Game.Play(2, Game.Moves("engine"));

        // Keeps only the log lines that come before scene 3 loads. If "\nscene 3" is missing,
        // IndexOf returns -1 and Substring throws, which fails the test.
        string level = output.Substring(0, output.IndexOf("\nscene 3"));
        // Each "-> name," in the log is a stage change. Distinct keeps first-seen order, so a
        // stage that repeats counts once.
        string[] stages = Regex.Matches(level, @"-> (\w+),").Select(m => m.Groups[1].Value).Distinct().ToArray();
        // Skip(1) drops the first enum name, so the level must pass through all the other tools in
        // their declared order.
        Assert.Equal(Enum.GetNames(typeof(EngineManager.CurrentTool)).Skip(1), stages);
        Assert.Contains("NextButton: active True", output);
        // The next button must appear with the star meter full.
        Assert.Contains("show NextButton -> cloth, stars 1.00", output);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ToolOutOfTurnAndWireOnAnotherColoursSocketChangeNothing()
    {
        // In the first wire puzzle (stage scannerTool): the coolant onto its head, the red wire onto the green socket.
        Game.Play(2, MovesBefore("drag RedWire") + "drag Coolant CoolantHead\ndrag RedWire GreenSocket\n");
        EngineManager m = EngineManager.instance_;
        WireJoinRefrence puzzle = m.WireJoinMiniGameGO[0].GetComponent<WireJoinRefrence>();
        // Child 0 of the drag colliders is the red wire's handle.
        GameObject red = puzzle.DragColliders.transform.GetChild(0).gameObject;

        Assert.Equal(EngineManager.CurrentTool.scannerTool, m.currentTool_);
        // The coolant must be back at its stored position, not on its head.
        Assert.Equal(m.engineCoolant.GetComponent<EngineToolsMotion>().orignalPos, m.engineCoolant.transform.position);
        Assert.False(m.coolantContainer.gameObject.activeSelf);
        Assert.True(red.activeSelf);
        // The wire must still be at the spot the test expects, not on the green socket.
        Assert.Equal(new Vector3(-2, 1.5f, 0), red.transform.position);
        Assert.True(puzzle.ColliderGO[1].activeSelf);
        Assert.True(puzzle.ObjectTurnOff[0].activeSelf);
        Assert.False(puzzle.ObjectTurnOn[0].activeSelf);
    }

    [Fact]
    public void ScanningABrokenWireLeavesTheFilledOilMeterAlone()
    {
        Game.Play(2, MovesBefore("drag RedWire"));
        EngineManager m = EngineManager.instance_;

        Assert.Equal(EngineManager.CurrentTool.scannerTool, m.currentTool_);
        // The check uses > 0.99 rather than == 1 to allow float rounding.
        Assert.True(m.engineOilMeter.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount > 0.99f);
    }

    [Fact]
    public void SpannerLeavingAValveMidTurnStillFinishesIt()
    {
        // The spanner starts the first valve, then goes between valves 0 and 1 and away: an exit from a valve.
        Game.Play(2, MovesBefore("drag Spanner") + "drag Spanner Arrow\ndrag Spanner -3.6,5\nwait 2.5\n");
        EngineManager m = EngineManager.instance_;
        EngineTools spanner = m.spannerTool.GetComponent<EngineTools>();
        // The valve is looked up through the spanner's own screw1 index, so the test follows
        // whichever valve it started.
        UnityEngine.UI.Image valve = m.valves[spanner.screw1];

        Assert.True(spanner.isScrew1);
        Assert.Same(m.screwIt[0], valve.sprite);
        Assert.False(valve.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(m.PseduSppaner.activeSelf);
        // The second valve must still show the other sprite, so it was not turned as well.
        Assert.Same(m.screwIt[1], m.valves[spanner.screw2].sprite);
    }
}
