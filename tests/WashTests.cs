/*
 * Plays the wash level (scene 1) and drives CarWashMainControler._inst, partly through moves and
 * partly by direct calls, with Host.Frames moving time on. The tests trace the intro, then the
 * clean-shop count and then the water steps. CleanShop(1) counts a paper and CleanShop(2) a nut.
 * Five papers and three nuts move the state from CleanShop to WaterTool1. After that, fading white
 * bubbles lead the water to reset by itself into waterTool2. The star meter fills by thirds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static CarWashMainControler;

public class WashTests
{
    [Fact]
    public void PlaythroughCleansWashesAndAsksForTheNextScene()
    {
        string output = Game.Play(1, Game.Moves("wash"));
        // "waterTool2" is lower case, as the state is written in the log.
        int clean = output.IndexOf("-> CleanShop"), water = output.IndexOf("-> WaterTool1"), again = output.IndexOf("-> waterTool2");
        int next = output.IndexOf("NextButton: active True"), scene = output.IndexOf("scene 2");
        // A missing entry gives -1, which breaks the chain. The log is passed as the failure
        // message.
        Assert.True(clean >= 0 && clean < water && water < again && again < next && next < scene, output);
    }

    [Fact]
    public void IntroDrivesTheCarInThenPopsTheToolsInAndPointsAtAPaper()
    {
        // One second in, the intro is still running.
        Game.Play(1, "wait 1");
        CarWashMainControler wash = _inst;
        AudioSource engine = wash.AudioClass.AudiosourceMain();
        Assert.Equal(WashState.none, wash.GameState);
        Assert.Equal(wash.AudioClass.EngineSoundClip, engine.clip);
        Assert.True(engine.isPlaying);
        Assert.All(wash.ToolsGOList, tool => Assert.False(tool.activeSelf));

        // After 3.5 more seconds the intro has ended and cleaning is open.
        Example.Host.Frames(3.5f);
        Assert.Equal(WashState.CleanShop, wash.GameState);
        Assert.False(engine.isPlaying);
        Assert.Equal(1f, engine.volume);
        // The car has stopped at the end of its tween.
        Assert.True(wash.MainCarGO.transform.localPosition == wash.MainCarGO.GetComponent<TweenPosition>().to);
        Assert.All(wash.TierTween, wheel => Assert.False(wheel.enabled));
        Assert.True(wash.sidePannel.transform.localPosition == wash.sidePannel.GetComponent<TweenPosition>().to);
        Assert.All(wash.ToolsGOList, tool => Assert.True(tool.activeSelf && tool.transform.localScale == Vector3.one));
        Assert.True(wash.FirstPaperArrowGO.activeSelf);
        Assert.Contains(wash.PaperGOList, paper => paper.transform.position == wash.FirstPaperArrowGO.transform.position);
    }

    [Fact]
    public void CleanShopCountsNutsAndPapersIntoTheFirstWater()
    {
        // This is a static flag, so it stays true for later tests.
        CarGameMainController.ShowArrows = true;
        Game.Play(1, "wait 4.5");
        CarWashMainControler wash = _inst;
        wash.FirstPaperArrowGO.SetActive(false); // as the picked paper's script would
        // Three nut calls set BoltOver, and each one hides the tool box arrow.
        for (int i = 0; i < 3; i++)
        {
            wash.ToolBoxArrowGO.SetActive(true);
            wash.CleanShop(2);
            Assert.False(wash.ToolBoxArrowGO.activeSelf);
        }
        Assert.True(wash.BoltOver);
        Assert.True(wash.FirstPaperArrowGO.activeSelf);
        Assert.Contains(wash.PaperGOList, paper => paper.transform.position == wash.FirstPaperArrowGO.transform.position);
        // Four papers have been counted, so one is still left.
        for (int i = 0; i < 4; i++) wash.CleanShop(1);
        wash.DustBinArrowGO.SetActive(true);
        wash.ToolBoxArrowGO.SetActive(true);
        // A value other than 1 or 2 leaves the arrows and the state alone.
        wash.CleanShop(3);
        Assert.True(wash.DustBinArrowGO.activeSelf && wash.ToolBoxArrowGO.activeSelf);
        Assert.Equal(WashState.CleanShop, wash.GameState);
        Assert.False(wash.ArrowGO.activeSelf);

        // The fifth paper completes the clean-up and moves the state to WaterTool1.
        wash.CleanShop(1);
        Assert.False(wash.DustBinArrowGO.activeSelf);
        Assert.Equal(WashState.WaterTool1, wash.GameState);
        Assert.True(wash.ArrowGO.activeSelf);
        // The arrow sits at a fixed offset from the first wash tool.
        Assert.True(wash.ArrowGO.transform.position == wash.ToolsGOList[0].transform.position + new Vector3(-1.25f, 0.55f, 0));
        Example.Host.Frames(4f);
        // Two of three steps are done, so the meter reads 2/3, checked to 3 decimals.
        Assert.Equal(2f / 3f, wash.StarFillImage.fillAmount, 3);
    }

    [Fact]
    public void WhiteBubblesFadeThenTheWaterResetsByItself()
    {
        Game.Play(1, "wait 4.5");
        CarWashMainControler wash = _inst;
        // Five papers and three nuts reach WaterTool1 without waiting.
        for (int i = 0; i < 5; i++) wash.CleanShop(1);
        for (int i = 0; i < 3; i++) wash.CleanShop(2);
        Vector3 waterAt = wash.WaterGO.transform.position;
        Assert.False(wash.AreAllBubblesThere());
        // After 1.2 seconds every bubble has grown in.
        wash.StartSoapExapantion(true);
        Example.Host.Frames(1.2f);
        Assert.True(wash.AreAllBubblesThere());

        // What a wash tool does: moves the water, foams the sponge, sets the field.
        wash.WaterGO.transform.position = waterAt + new Vector3(0, -3, 0);
        wash.WaterGO.GetComponent<Image>().color = Color.white;
        ParticleSystem foam = wash.ToolsGOList[2].transform.GetChild(0).GetComponent<ParticleSystem>();
        foam.Play();
        wash.ChangeBubblesWhite = true;
        // The first six children of the bubble parent are the bubbles.
        Transform[] bubbles = Enumerable.Range(0, 6).Select(wash.BubbleObjectParent.transform.GetChild).ToArray();
        // Each bubble's white overlay is child 1 of its child 0.
        Image[] whites = bubbles.Select(b => b.GetChild(0).GetChild(1).GetComponent<Image>()).ToArray();
        whites[0].color = new Color(1, 1, 1, 0.2f); // fades first: the others still count
        Example.Host.Frames(2.5f);
        Assert.True(whites[0].color.a <= 0);
        // The other overlays are only partly faded, so the state must not advance yet.
        Assert.All(whites.Skip(1), white => Assert.InRange(white.color.a, 0.01f, 0.99f));
        Assert.Equal(WashState.WaterTool1, wash.GameState);

        // Once every overlay has faded, the flag clears and the water, foam and bubble colliders
        // reset for the second water step.
        Example.Host.Frames(3f);
        Assert.All(whites, white => Assert.True(white.color.a <= 0));
        Assert.False(wash.ChangeBubblesWhite);
        Assert.Equal(WashState.waterTool2, wash.GameState);
        Assert.True(wash.WaterGO.transform.position == waterAt);
        Assert.Equal(0.5f, wash.WaterGO.GetComponent<Image>().color.a);
        Assert.False(foam.isPlaying);
        Assert.All(bubbles, b => Assert.True(b.GetComponent<Collider>().enabled));
        Example.Host.Frames(3f);
        // The last third fills the meter to 1.
        Assert.Equal(1f, wash.StarFillImage.fillAmount);
    }
}
