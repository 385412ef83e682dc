// One test a job that the game offers, through the example's scenes as the game starts them.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using Xunit;

public class Jobs : Play
{
    [Fact]
    public void EndingShowsThenTheMenuNamesIt()
    {
        Game.Start(0);
        Assert.Equal("It could be...", Get<TextMeshProUGUI>("Endings").text);
        // Ending 3 is DRIP FLASHLIGHT; the transition takes between 0.9 s and 1.1 s, so a 1.1 s
        // wait lands in the Ending scene, build index 4.
        GameManager.instance.getEnding(3);
        Game.Wait(1.1f);
        Assert.Equal(4, Scene);
        Assert.Equal(Ending(3), Get<TextMeshProUGUI>("EndingText").text);
        Assert.Equal("ending3", Get<Image>("EndingImage").sprite.name);
        Game.Click("OnButtonClickLoadMenu");
        Game.Wait(1.1f);
        // Back in the menu, the found ending's name follows the prefix, with a space after it.
        Assert.Equal("It could be... DRIP FLASHLIGHT ", Get<TextMeshProUGUI>("Endings").text);
    }

    [Fact]
    public void MenuBackgroundTurnsBackAtBothEnds()
    {
        Game.Start(0);
        Game.Wait(1);
        var shown = new List<string>();
        // After one second, the background is read every two seconds: it steps 0, 1, 2, then turns
        // back 1, 0 and goes forward again, never wrapping round.
        for (int i = 0; i < 6; i++, Game.Wait(2)) shown.Add(Get<Image>("Background").sprite.name);
        Assert.Equal(new[] { "background0", "background1", "background2", "background1", "background0", "background1" }, shown);
    }

    [Fact]
    public void MenuButtonsLoadAfterTheTransitionAndQuit()
    {
        Game.Start(0);
        // QuitGame only sets Application.quit; the menu stays, so the next click still reaches its
        // buttons.
        Game.Click("QuitGame");
        Assert.True(Application.quit);
        Game.Click("OnButtonClickLoadNextLevel");
        // At 0.9 s the Start trigger is set but the scene hasn't changed yet; by 1.1 s scene 1 is
        // loaded.
        Game.Wait(0.9f);
        Assert.Equal(0, Scene);
        Assert.Contains("Start", Get<Animator>("GameManager").triggers);
        Game.Wait(0.2f);
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void SettingsListTheResolutionsAndApplyTheChoices()
    {
        Game.Start(0);
        TMP_Dropdown dropdown = Get<TMP_Dropdown>("Resolution");
        Assert.Equal(new[] { "1280x720", "1920x1080", "2560x1440" }, dropdown.options);
        Assert.Equal(1, dropdown.value);
        // Arguments go in as typed values, a bool and then ints, as Main's click parsing would
        // give them.
        Game.Click("FullscreenMode", false);
        Game.Click("SetResolution", 2);
        Assert.Equal((2560, 1440, false), (Screen.currentResolution.width, Screen.currentResolution.height, Screen.fullScreen));
        Game.Click("SetQuality", 3);
        Assert.Equal(3, QualitySettings.level);
    }

    [Fact]
    public void PlayerTurnsWalksAlongItsFacingAndFacesThePointer()
    {
        Game.Start(1);
        Transform player = Find("Player").transform;
        Input.axes["Horizontal"] = 1;
        // Fifteen frames of Horizontal 1 turn the player 45 degrees clockwise, to 315.
        Game.Wait(0.25f);
        Input.axes["Horizontal"] = 0;
        Assert.Equal(315, player.eulerAngles.z, 2);
        Input.axes["Vertical"] = 1;
        Game.Wait(1);
        Assert.True(Get<Animator>("Player").bools["isRunning"]);
        // Facing 315 degrees, the player's up points along the diagonal (0.71, 0.71), so walking
        // forward for one second keeps x equal to y.
        Assert.InRange(player.position.x, 3.3f, 3.6f);
        Assert.Equal(player.position.x, player.position.y, 3);
        Input.axes["Vertical"] = 0;
        Game.Wait(0.1f);
        Assert.False(Get<Animator>("Player").bools["isRunning"]);
        // A pointer two units straight below the player turns it to face down, 180 degrees.
        Point(player.position.x, player.position.y - 2);
        Game.Wait(0.1f);
        Assert.Equal(180, player.eulerAngles.z, 2);
    }

    [Fact]
    public void WalkingIntoTheFlashlightEquipsIt()
    {
        Game.Start(1);
        Light2D light = Get<Light2D>("Light");
        Assert.False(light.enabled);
        Assert.False(Find("Battery").activeSelf);
        Input.axes["Horizontal"] = 1;
        // Ten frames turn the player 30 degrees, to 330; walking forward then reaches the
        // flashlight at (0, 2), which becomes the player's child with the same turn.
        Game.Wait(1 / 6f);
        Input.axes["Horizontal"] = 0;
        Input.axes["Vertical"] = 1;
        Game.Wait(0.3f);
        Input.axes["Vertical"] = 0;
        Transform flashlight = Find("Flashlight").transform, player = Find("Player").transform;
        Assert.Same(player, flashlight.parent);
        Assert.Equal(330, flashlight.eulerAngles.z, 2);
        Assert.True(light.enabled);
        Assert.True(Find("Battery").activeSelf);
        Input.axes["Horizontal"] = 1;
        Game.Wait(0.5f);
        // Another 90 degree turn carries the flashlight with it, keeping its offset from the
        // player: it ends 2.29 right of and 0.76 above the player.
        Assert.Equal(240, flashlight.eulerAngles.z, 2);
        Assert.Equal(2.29, flashlight.position.x - player.position.x, 2);
        Assert.Equal(0.76, flashlight.position.y - player.position.y, 2);
    }

    [Fact]
    public void FlashlightTurnsToThePointerOnceEquipped()
    {
        Game.Start(1);
        Transform flashlight = Find("Flashlight").transform;
        Point(3, 0);
        Game.Wait(0.1f);
        Assert.Equal(0, flashlight.eulerAngles.z);
        Walk(0, 1.5f);
        Point(3, 1.5f);
        Game.Wait(0.1f);
        Vector3 to = new Vector3(3, 1.5f, 0) - flashlight.position;
        // The expected angle points the flashlight's up axis at the target: atan2 gives the
        // direction as an angle from the x axis, and adding 270 turns up onto it.
        Assert.Equal((Mathf.Atan2(to.y, to.x) * Mathf.Rad2Deg + 270) % 360, flashlight.eulerAngles.z, 2);
    }

    [Fact]
    public void BatteryDrainsThenLostnessFallsToItsEnding()
    {
        Game.Start(1);
        // Halving lostness first shows that ten seconds with the light on bring it back to 100,
        // while the battery drains to about half.
        Get<UILostness>("Canvas").TakeDamage(50);
        Walk(0, 1.5f);
        Game.Wait(10);
        Assert.InRange(Get<Slider>("Battery").value, 0.45f, 0.5f);
        Assert.Equal(100, Get<PlayerManager>("Player").currentLostness);
        Game.Wait(10);
        // After twenty seconds the battery is flat: the light dims to 0.1 and the stage image
        // shows its second sprite; lostness then falls until ending 1 about 11.5 s later.
        Assert.Equal(0.1f, Get<Light2D>("Light").intensity);
        Assert.Equal("flashlight1", Get<Image>("FlashlightStage").sprite.name);
        Game.Wait(5);
        Assert.InRange(Get<Slider>("Lostness").value, 0.45f, 0.6f);
        Game.Wait(6.5f);
        Assert.Equal(Ending(1), Get<TextMeshProUGUI>("EndingText").text);
    }

    [Fact]
    public void ChargerBringsTheDeadLightBack()
    {
        Game.Start(1);
        Walk(0, 1.5f);
        Game.Wait(21);
        Light2D light = Get<Light2D>("Light");
        Assert.Equal(0.1f, light.intensity);
        // The charger at (6, 0) restores full intensity and some charge within half a second.
        Walk(6, 0);
        Game.Wait(0.5f);
        Assert.Equal(1, light.intensity);
        Assert.True(Get<Slider>("Battery").value > 0);
    }

    [Fact]
    public void DialogShowsInsideItsTriggerOnly()
    {
        Game.Start(1);
        Assert.False(Find("DialogPanel").activeSelf);
        Walk(-6, 0);
        Assert.True(Find("DialogPanel").activeSelf);
        Assert.Equal("Keep the light on, or you get lost.", Get<TextMeshProUGUI>("DialogText").text);
        Walk(-3, 0);
        Assert.False(Find("DialogPanel").activeSelf);
    }

    [Fact]
    public void CancelPausesEvenTheTimeLimitUntilResumed()
    {
        Game.Start(1);
        Input.pressed.Add("Cancel");
        // Seventy paused seconds are past the time limit in frames, but with timeScale 0 game time
        // doesn't move, so the level stays. The next two presses hide and reshow the panel, and
        // Resume then closes it and restores timeScale.
        Game.Wait(70);
        Assert.True(Find("PausePanel").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Scene);
        Input.pressed.Add("Cancel");
        Game.Wait(0.1f);
        Assert.False(Find("PausePanel").activeSelf);
        Input.pressed.Add("Cancel");
        Game.Wait(0.1f);
        Game.Click("Resume");
        Assert.False(Find("PausePanel").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Game.Wait(30);
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void TimeLimitEndsTheLevel()
    {
        Game.Start(1);
        // The limit falls between 59 and 61.1 seconds, and it leads to ending 0.
        Game.Wait(59);
        Assert.Equal(1, Scene);
        Game.Wait(2.1f);
        Assert.Equal(Ending(0), Get<TextMeshProUGUI>("EndingText").text);
    }

    [Fact]
    public void SecretRoomIsAnEnding()
    {
        Game.Start(1);
        Walk(-6, 4);
        Game.Wait(1.1f);
        Assert.Equal(Ending(2), Get<TextMeshProUGUI>("EndingText").text);
    }

    [Fact]
    public void TeleportsLoadTheNextLevelThenCountAGuessThere()
    {
        Game.Start(1);
        Walk(6, 4);
        Game.Wait(1.1f);
        // The first level's teleport loads scene 2; the one there keeps the scene, puts the player
        // back at y 0 and counts one guess.
        Assert.Equal(2, Scene);
        Walk(6, -3);
        Game.Wait(1.1f);
        Assert.Equal(2, Scene);
        Assert.Equal(0, Find("Player").transform.position.y);
        Assert.Equal(1, GameManager.instance.actualGuesses);
    }

    [Fact]
    public void LevelExitSavesTheCurrentLostnessAndBattery()
    {
        Game.Start(1);
        Walk(0, 1.5f);
        Game.Wait(3);
        Walk(0, -4);
        // The values are saved on touching the exit, before the transition ends; by then the
        // battery has lost between 15 and 30 percent.
        Assert.Equal(100f, (float)PlayerPrefs.values["lostnessOnStartLvl"]);
        Assert.InRange((float)PlayerPrefs.values["batteryOnStartLvl"], 70f, 85f);
        Game.Wait(1.1f);
        Assert.Equal(2, Scene);
        // Waiting past the second level's time limit reaches an ending; a new run from the menu
        // then saves a full battery again.
        Game.Wait(61);
        NewRunFromTheMenu();
        Walk(0, -4);
        Assert.Equal(100f, (float)PlayerPrefs.values["batteryOnStartLvl"]);
        Game.Wait(1.1f);
        Assert.Equal(2, Scene);
    }

    [Fact] // Fire1 away from every spot finds nothing, too
    public void FindingEveryHiddenDifferenceCountsOneRightGuess()
    {
        Game.Start(2);
        int[] hidden = Enumerable.Range(0, 3).Where(i => !Find("Difference" + i).activeSelf).ToArray();
        Assert.Equal(2, hidden.Length);
        Input.pressed.Add("Fire1");
        Game.Wait(0.1f);
        Assert.Equal(0, GameManager.instance.actualRightGuesses);
        foreach (int i in hidden)
        {
            // Stops one unit below each hidden spot's centre, inside its two unit trigger, and
            // presses Fire1 there.
            Walk(5 * i - 5, 1);
            Input.pressed.Add("Fire1");
            Game.Wait(0.1f);
        }
        Game.Wait(1);
        Assert.Equal(1, GameManager.instance.actualRightGuesses);
    }
}
