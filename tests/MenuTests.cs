/*
 * Tests drive the splash scene and the menu scene with tap commands that name objects. Each test
 * starts through Open, which clears stored preferences, can set one key, registers the scenes,
 * loads one and runs a single step. The tests then check stored PlayerPrefs values, the current
 * scene, which buttons exist, or console output over simulated frames.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    internal static void Open(int scene, string key = null)
    {
        // Clearing every preference keeps values from earlier tests out, so a given key such as
        // "Level3" is the only one set.
        PlayerPrefs.DeleteAll();
        if (key != null) PlayerPrefs.SetInt(key, 1);
        Scenes.Register();
        Engine.Load(scene);
        // One step runs before any assertion, so startup work such as storing Sound as 1 has
        // already happened.
        Engine.Step();
    }

    [Fact]
    public void SplashStoresSoundOnAndPlayOpensTheMenu()
    {
        Open(0);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound", -1));
        Program.Command("tap btnPlay");
        Assert.Equal(1, Engine.Scene);
    }

    [Fact]
    public void SoundButtonsSwapAndStoreTheSetting()
    {
        Open(0);
        Program.Command("tap btnSound");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        // The tapped button is gone after the tap, so the passive button is what gets tapped next.
        Assert.Null(GameObject.Find("btnSound"));
        Program.Command("tap btnSoundPassive");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Null(GameObject.Find("btnSoundPassive"));
    }

    [Fact]
    public void JeromStoresChoiceOneAndOpensTheMenu()
    {
        Open(0);
        Program.Command("tap Jerom");
        Assert.Equal(1, PlayerPrefs.GetInt("choice"));
        Assert.Equal(1, Engine.Scene);
    }

    [Fact]
    public void MenuPagesThroughTheLevels()
    {
        Open(1, "Level3");
        var names = new[] { "btnLeft", "btnRight", "btnLevel1", "btnLevel2", "btnLevel2Passive", "btnLevel3", "btnLevel3Passive", "btnLevel4", "btnLevel4Passive" };
        var pages = new List<string>();
        // The last right is refused: the button is hidden on the last page.
        foreach (var button in new[] { "btnRight", "btnRight", "btnRight", "btnRight", "btnLeft", "btnLeft", "btnLeft" })
        {
            Program.Command("tap " + button);
            // A page is recorded as the names found, in the fixed order of names, so it does not
            // depend on creation order.
            pages.Add(string.Join(" ", names.Where(n => GameObject.Find(n) != null)));
        }
        Assert.Equal(new[]
        {
            "btnLeft btnRight btnLevel2Passive", "btnLeft btnRight btnLevel3", "btnLeft btnLevel4Passive", "btnLeft btnLevel4Passive",
            "btnLeft btnRight btnLevel3", "btnLeft btnRight btnLevel2Passive", "btnRight btnLevel1",
        }, pages);
    }

    [Fact]
    public void LevelButtonPicksItsLevelAndExitGoesBack()
    {
        Open(1, "Level2");
        Program.Command("tap btnRight");
        Program.Command("tap btnLevel2");
        Assert.Equal("Level2", MainMenu.selectedLevel);
        Assert.Equal(2, Engine.Scene);
        // Reopening resets preferences and scene before exit is tried.
        Open(1);
        Program.Command("tap btnExit");
        Assert.Equal(0, Engine.Scene);
    }

    [Fact]
    public void MenuShowsAnInterstitialNowAndThen()
    {
        var screen = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        Open(1);
        var shown = new List<float>();
        for (int i = 0; i < 3000 && shown.Count < 2; i++)
        {
            Engine.Step();
            // Step count times deltaTime, rounded to hundredths, gives the elapsed seconds, e.g.
            // 500 steps of 0.02 gives 10.
            if (output.ToString().Contains("interstitial")) shown.Add((float)Math.Round((i + 1) * Time.deltaTime, 2));
            // Clearing the buffer makes each match stand for output from this step only.
            output.GetStringBuilder().Clear();
        }
        Console.SetOut(screen);
        // The extra 0.01 on each upper bound allows for the rounding of the recorded times.
        Assert.InRange(shown[0], 8, 14.01f);
        Assert.InRange(shown[1] - shown[0], 22, 31.01f);
    }
}
