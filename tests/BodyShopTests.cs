using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = CarBodyShopManager.ToolsState;

public class BodyShopTests
{
    /// <summary>
    /// Read once and shared by every test in the class; tests cut it into sections by their `# N.`
    /// comments.
    /// </summary>
    static readonly string Moves = Game.Moves("body");

    // The moves file up to a section's comment (`# 2.` ...).
    static string Until(string section) => Moves.Substring(0, Moves.IndexOf(section));

    // The stages printed after the moves, each once, in the order they came.
    static List<string> Stages(string output)
    {
        List<string> stages = new List<string>();
        foreach (string line in output.Split('\n'))
        {
            // Only lines holding " -> " name a stage. For "click X -> Welding, stars 0.40" the
            // stage is "Welding", the text up to the first comma.
            int arrow = line.IndexOf(" -> ");
            string stage = arrow < 0 ? null : line.Substring(arrow + 4).Split(',')[0];
            // Only a repeat of the previous entry is dropped, so a stage that comes back after
            // another is listed a second time.
            if (stage != null && (stages.Count == 0 || stages[^1] != stage)) stages.Add(stage);
        }
        return stages;
    }

    [Fact]
    public void PlaythroughGoesThroughEveryStageToNextWithAFullStarMeter()
    {
        string output = Game.Play(3, Moves);
        CarBodyShopManager shop = CarBodyShopManager._instance;
        Assert.Equal(new[] { "none", "AirPump", "Welding", "Hammer", "SiliconTube", "BufferMachine", "Vaccum", "GameOver" }, Stages(output));
        Assert.True(shop.NextButton.activeSelf);
        Assert.Equal(8, shop.MaxEngineState);
        Assert.Equal(1f, shop.StarFillImage.fillAmount);
    }

    [Fact]
    public void ThePumpBeforeTheTyresAreChangedDoesNothing()
    {
        Game.Play(3, "wait 6\nclick AirPump\n");
        Assert.False(CarBodyShopManager._instance.airPumpBtn.activeSelf);
    }

    [Fact]
    public void ThePumpsWireBeforeThePumpsButtonChangesNothing()
    {
        // The wire is dragged before the pump button is clicked. The wire must keep its 0.7 scale
        // and its hidden Image child.
        Game.Play(3, Until("# 2.") + "drag AirPumpWire FrontTire\nclick AirPump\nwait 1\n");
        GameObject wire = CarBodyShopManager._instance.airPumpBtn;
        Assert.True(wire.transform.localScale == new Vector3(0.7f, 0.7f, 1f));
        Assert.False(wire.transform.Find("Image").gameObject.activeSelf);
    }

    [Fact]
    public void PumpingPastFiftyBurstsTheTyreThatIsThenChangedAgain()
    {
        string burst = Until("# 2.") + "click AirPump\ndrag AirPumpWire FrontTire 5\n";
        Game.Play(3, burst);
        CarBodyShopManager shop = CarBodyShopManager._instance;
        Assert.Same(shop.AudioClass.TyreExplosionClip, shop.AudioClass.GetComponent<AudioSource>().clip);
        Assert.Equal("tyre3.1", shop.tireRenderer[0].GetComponent<Image>().sprite.name);
        Assert.Equal(CarBodyShopManager.T1is.damaged, shop.StatOTire1);
        Assert.True(shop.Nuts[0].GetComponent<BoxCollider>().enabled && shop.Nuts[1].GetComponent<BoxCollider>().enabled);

        // Play starts the scene afresh, which is why the instance is fetched again on the next
        // line.
        Game.Play(3, burst + "drag Gun Nut0\ndrag Gun Nut1\nwait 1\nclick Tyre2\n"
            + "drag AirPumpWire FrontTire 3.2\ndrag AirPumpWire RearTire 3.2\n");
        shop = CarBodyShopManager._instance;
        Assert.Equal("tyre2.3", shop.tireRenderer[0].GetComponent<Image>().sprite.name);
        Assert.Equal(State.Welding, shop.currentStates);
    }

    [Fact]
    public void OneTyreChangedThenHomeLeavesTheNextVisitsTyresToChange()
    {
        string frontTyre = "wait 6\ndrag Gun Nut0\ndrag Gun Nut1\nwait 1\nclick Tyre3\n";
        Game.Play(3, frontTyre + "click HomeButton\n");
        // This second visit opens with the same tyre moves as the first.
        Game.Play(3, frontTyre);
        Assert.Equal(State.none, CarBodyShopManager._instance.currentStates);
    }

    [Fact]
    public void FuelBeforeTheOilEndsTheLevelWhenTheOilIsGone()
    {
        int oil = Moves.IndexOf("# 7."), fuel = Moves.IndexOf("# 8.");
        // Sections before `# 7.`, then `# 8.` to the end, then the `# 7.` section last, then a
        // final wait.
        string output = Game.Play(3, Moves.Substring(0, oil) + Moves.Substring(fuel) + Moves.Substring(oil, fuel - oil) + "wait 3\n");
        CarBodyShopManager shop = CarBodyShopManager._instance;
        Assert.Contains("drag Handle Arrow -> Vaccum", output);
        // The button is shown inactive at some point, yet it must end active with a full meter.
        Assert.Contains("NextButton: active False", output);
        Assert.True(shop.IsPetrolFilled);
        Assert.True(shop.NextButton.activeSelf);
        Assert.Equal(1f, shop.StarFillImage.fillAmount);
    }
}
