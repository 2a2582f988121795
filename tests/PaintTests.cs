/*
 * Plays the paint level (scene 4) through the example host and checks CarPaintManager.instance_
 * afterwards. The full "paint" moves must pass through the stages in order and end with the share
 * buttons showing, the level saved and the new paint and tyres in place. Two short runs check that
 * a tool used during the wrong stage does nothing.
 */
using UnityEngine;
using Xunit;

public class PaintTests
{
    [Fact]
    public void PlaythroughEndsWithShareButtonsTheSavedLevelAndNewTyres()
    {
        string output = Game.Play(4, Game.Moves("paint"));
        int at = 0;
        // `at` carries forward, so each stage must be found after the one before it.
        foreach (string stage in new[] { "-> Spray", "-> Buffer", "-> Polish", "-> Tire", "-> None" })
            Assert.True((at = output.IndexOf(stage, at)) >= 0, stage + " missing or out of turn");
        CarPaintManager m = CarPaintManager.instance_;
        Assert.All(Share.instance_.Buttons, b => Assert.True(b.activeInHierarchy));
        // The level is saved under the "CarPuzzelLevel" key.
        Assert.Equal(m.GameLevel, PlayerPrefs.GetInt("CarPuzzelLevel"));
        Assert.Same(m.tires[1], m.frontTire.sprite);
        Assert.Same(m.tires[1], m.rearTire.sprite);
        Assert.Same(m.carPaint[0], m.newPaint.sprite);
        // The new paint must have faded in and the old paint faded out.
        Assert.True(m.newPaint.color.a > 0.9f && m.oldPaint.color.a < 0.1f);
    }

    [Fact]
    public void PolishDuringSprayChangesNothing()
    {
        Game.Play(4, "wait 5\ndrag Polish Shine1 1");
        CarPaintManager m = CarPaintManager.instance_;
        GameObject shine = GameObject.Find("Shine1");
        Assert.Equal(CarPaintManager.GameState.Spray, m.CurrentGameState);
        // Vector3 == compares approximately, so this checks the polish tool has not moved.
        Assert.True(m.polishTool.transform.position == new Vector3(8, -1, 0));
        Assert.False(shine.transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
        Assert.True(shine.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void PaintMenuStaysShutOutsideSpray()
    {
        string moves = Game.Moves("paint");
        // The moves run up to the "# Buffer" marker, then the spray tool is clicked outside its
        // stage.
        Game.Play(4, moves.Substring(0, moves.IndexOf("# Buffer")) + "click SprayTool\nwait 1");
        CarPaintManager m = CarPaintManager.instance_;
        Assert.Equal(CarPaintManager.GameState.Buffer, m.CurrentGameState);
        Assert.False(m.paintSelectionPanel.activeInHierarchy);
    }
}
