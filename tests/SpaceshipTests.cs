/*
 * Plays the spaceship level (scene 5) and reads GarageManager's state and object alphas
 * afterwards. The full run must pass through every state and leave the floor clean. Partial runs
 * check that a tool used out of turn changes nothing. They also check that scanning the spring or
 * the wire alone is not enough.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GarageManager;

public class SpaceshipTests
{
    /// <summary>
    /// Shorthand for the garage's current state.
    /// </summary>
    static ObjectState State => GarageManager._instance.currentState;

    static float Alpha(string name) => Example.Host.Find(name).GetComponent<Image>().color.a;

    [Fact]
    public void PlaythroughGoesThroughEveryStateAndEndsWithTheFloorClean()
    {
        string output = Game.Play(5, Game.Moves("spaceship"));
        int at = 0;
        foreach (string state in Enum.GetNames(typeof(ObjectState)))
            Assert.True((at = output.IndexOf("-> " + state + ",", at)) >= 0, state);
        // The level ends in the last state, Vaccum.
        Assert.Equal(ObjectState.Vaccum, State);
        Assert.True(Alpha("_floor_garbage") <= 0);
        Assert.False(Example.Host.Find("_Vaccum").GetComponent<AudioSource>().isPlaying);
        Assert.True(MainMenu._instance.spaceship_Repair.activeSelf);
    }

    [Fact]
    public void ToolOutOfTurnChangesNothing()
    {
        // The sponge is dragged while the level is still in its first state, ShopMod.
        Game.Play(5, "drag _Sponze HullRow1 2");
        Assert.Equal(ObjectState.ShopMod, State);
        Assert.Equal(0, Alpha("_Shop_Mod_Collider1"));
        Assert.False(GarageAlienshipWash._instance.prefab.activeSelf);
    }

    [Fact]
    public void ScannerNeedsBothTheSpringAndTheWire()
    {
        string moves = Game.Moves("spaceship");
        string toScanner = moves.Substring(0, moves.IndexOf("# scanner"));
        foreach (string part in new[] { "Spring", "Wire" })
        {
            // Each pass plays from the start and scans only one of the two parts.
            Game.Play(5, toScanner + "drag _scanner _Scanner_" + part + "_Collider\nwait 2");
            Assert.False(Example.Host.Find("_Scanner_" + part + "_Collider").GetComponent<BoxCollider>().enabled);
            Assert.False(MainMenu._instance.spaceship_Repair.activeSelf);
            Assert.Equal(ObjectState.Scanner, State);
        }
    }
}
