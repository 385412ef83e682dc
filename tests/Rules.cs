// The rules and branches that the jobs rest on.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Rules : Play
{
    [Fact]
    public void LostnessShowsTheStageOfItsQuarterAndTheGradientColour()
    {
        Game.Start(1);
        UILostness ui = Get<UILostness>("Canvas");
        Image stage = Get<Image>("LostnessStage");
        Assert.Equal("lostness0", stage.sprite.name);
        // Each TakeDamage(25) moves the stage sprite one step, so three hits take it from
        // lostness0 to lostness3.
        ui.TakeDamage(25);
        Assert.Equal("lostness1", stage.sprite.name);
        ui.TakeDamage(25);
        Assert.Equal("lostness2", stage.sprite.name);
        ui.TakeDamage(25);
        Assert.Equal("lostness3", stage.sprite.name);
        // The slider and fill are checked only after 0.6 seconds of game time.
        Game.Wait(0.6f);
        Assert.Equal(0.25f, Get<Slider>("Lostness").value, 3);
        Assert.Equal(new Color(1, 0.5f, 0), Get<Image>("Fill").color);
    }

    [Fact]
    public void ChargerTimerStartsOverAfterLeaving()
    {
        Game.Start(1);
        Walk(6, 0);
        Game.Wait(20);
        Walk(6, -2.5f);
        // Stepping off to (6, -2.5) and back makes the second 20-second wait start from zero, so
        // at 40 seconds in total the scene is still 1.
        Walk(6, 0);
        Game.Wait(20);
        Assert.Equal(1, Scene);
        // 20 + 11.5 = 31.5 seconds of unbroken stay reach ending 3.
        Game.Wait(11.5f);
        Assert.Equal(Ending(3), Get<TextMeshProUGUI>("EndingText").text);
    }

    [Theory]
    [InlineData(3, 5)] // the tenth guess is counted too, but three right guesses win first
    [InlineData(2, 4)]
    public void SpotLevelStartChecksTheWinBeforeTheLossOfThisRunOnly(int rightGuesses, int ending)
    {
        Game.Start(2);
        GameManager.instance.actualRightGuesses = rightGuesses;
        // With 9 guesses set, the walk that follows adds the tenth.
        GameManager.instance.actualGuesses = 9;
        Walk(6, -3);
        Game.Wait(2.2f);
        Assert.Equal(Ending(ending), Get<TextMeshProUGUI>("EndingText").text);
        // The next run starts without this run's guess counts, so walking on stays in scene 2.
        NewRunFromTheMenu();
        Walk(6, 4);
        Game.Wait(2.2f);
        Assert.Equal(2, Scene);
    }
}
