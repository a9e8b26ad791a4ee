using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    static ship Play(string level = "Level1", string key = null)
    {
        // selectedLevel is static, so it is set before the game scene opens.
        MainMenu.selectedLevel = level;
        MenuTests.Open(2, key);
        return GameObject.Find("player").GetComponent<ship>();
    }

    /// <summary>
    /// Invariant formatting keeps the decimal point that the wait command parses; Wait(1) runs 50
    /// frames.
    /// </summary>
    static void Wait(float seconds) => Program.Command(FormattableString.Invariant($"wait {seconds}"));
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    static GameObject Praz(string generator, int i) => GameObject.Find(generator).GetComponent<PlatformGenerator>().praz[i];
    static GameObject Shield() => GameObject.Find("topGenerator").GetComponent<topGenerator>().praz[0];

    /// <summary>Puts copies of a prefab on the player and runs the frame that meets them.</summary>
    static void Touch(GameObject prefab, int copies = 1)
    {
        // Copies are not awake until the Step below, which wakes them and finds their overlap with
        // the player in the same frame.
        for (int i = 0; i < copies; i++)
            UnityEngine.Object.Instantiate(prefab, GameObject.Find("player").transform.position, Quaternion.identity);
        Engine.Step();
    }

    static void MoveTo(ship ship, float x, float y)
    {
        ship.transform.position = new Vector3(x, y);
        Engine.Step();
    }

    [Fact]
    public void ShipRunsOnScoresAndRaisesTheLevel()
    {
        var ship = Play("Level3");
        var x = ship.transform.position.x;
        Wait(1);
        // In 50 frames at speed 15 the ship moves 0.7 × 15 = 10.5 units.
        Assert.Equal(x + 0.7f * 15, ship.transform.position.x, 2);
        Assert.Equal(new[] { "level3Back" }, new[] { "level1Back", "level2Back", "level3Back", "level4Back" }.Where(n => GameObject.Find(n) != null));
        MoveTo(ship, 300.5f, 10);
        Assert.Equal("Score: 145", Text("AltinText"));
        Assert.Equal("Level1 Target:200", Text("LevelText"));
        MoveTo(ship, 400.5f, 10);
        Assert.Equal("Level2 Target:294", Text("LevelText"));
        Assert.Equal(15 * 1.01f, ship.speed, 4);
    }

    [Fact]
    public void HoldingUpOrDownSteers()
    {
        var player = Play().transform;
        var y = player.position.y;
        Program.Command("hold yukari");
        Wait(1);
        Assert.Equal(y + 0.7f * 15 * 1.04f, player.position.y, 2);
        Program.Command("release yukari");
        y = player.position.y;
        Wait(1);
        // Once the control is released, the ship keeps its height.
        Assert.Equal(y, player.position.y);
        Program.Command("hold asagi");
        // The hold command itself runs two frames, which is enough to see the drop.
        Assert.True(player.position.y < y);
    }

    [Fact]
    public void FiringHitsATargetInTheRayTwice()
    {
        var ship = Play();
        var fire = ship.transform.Find("firePoint").position;
        // praz[2] is target2, which is not a shark, not airborne and not moving; it is set 15
        // units ahead of the fire point so the ray meets it.
        var target = UnityEngine.Object.Instantiate(Praz("targetGenerator", 2), new Vector3(fire.x + 15, fire.y), Quaternion.identity);
        Program.Command("hold axay");
        Assert.Equal("+10", Text("plusPointText"));
        Assert.NotNull(GameObject.Find("bulletTrail"));
        Assert.NotNull(GameObject.Find("muzzleFlash"));
        Assert.Contains(target, Engine.Live());
        // Holding on through half a second of frames brings the second hit, which removes the
        // target.
        Wait(0.5f);
        Program.Command("release axay");
        Assert.DoesNotContain(target, Engine.Live());
        Wait(1);
        Assert.Null(GameObject.Find("plusPointText"));
        Assert.Null(GameObject.Find("bulletTrail"));
        Assert.Null(GameObject.Find("muzzleFlash"));
        MoveTo(ship, 300.5f, 10);
        Assert.Equal("Score: 165", Text("AltinText"));
    }

    [Fact]
    public void CoinsAndDiamondsUnlockTheNextLevel()
    {
        Play("Level2");
        // praz[0] of the coin generator is the coin, worth 1, and praz[1] the diamond, worth 10; 1
        // + 10 + 99 × 10 = 1001 passes the 1000 target.
        Touch(Praz("coinGenerator", 0));
        Assert.Equal("1/1000", Text("CoinText"));
        Touch(Praz("coinGenerator", 1));
        Assert.Equal("11/1000", Text("CoinText"));
        Assert.Null(GameObject.Find("sucText2"));
        Touch(Praz("coinGenerator", 1), 99);
        Assert.Equal("1001/1000", Text("CoinText"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level3"));
        Assert.NotNull(GameObject.Find("sucText2"));
        Wait(1);
        // A second after success, the menu scene at index 1 is loaded.
        Assert.Equal(1, Engine.Scene);
    }

    [Fact]
    public void SharksAndTheFloorCostLivesUntilTheGameIsOver()
    {
        var ship = Play();
        // Target 0 is a shark on the ground; target 3 is an airborne shark, and three copies in
        // one frame take the last three lives.
        Touch(Praz("targetGenerator", 0));
        Assert.Null(GameObject.Find("can5"));
        Touch(GameObject.Find("platformGenerator").GetComponent<PlatformGenerator>().platform);
        Assert.Null(GameObject.Find("can4"));
        Assert.Null(GameObject.Find("gameOverPanel"));
        Touch(Praz("targetGenerator", 3), 3);
        Assert.Null(GameObject.Find("can1"));
        Assert.NotNull(GameObject.Find("gameOverPanel"));
        Assert.Equal(0, ship.speed);
        // The game-over score is saved under Score, and -1 would show a missing key.
        Assert.Equal(Text("AltinText"), "Score: " + PlayerPrefs.GetInt("Score", -1));
        var colour = ship.gameOverBtnMenu.GetComponent<Image>().color;
        Assert.Equal((1f, 0f, 0f), (colour.r, colour.g, colour.a));
        var screen = Console.Out;
        var output = new System.IO.StringWriter();
        // Output is captured so the order of the ad lines during the restart can be checked.
        Console.SetOut(output);
        Program.Command("tap gameOverBtnRestart");
        Console.SetOut(screen);
        Assert.Equal(2, Engine.Scene);
        // The old game's banner goes before the new game shows its own.
        Assert.Matches(@"banner \S+ removed\s+ad: banner \S+ at Top", output.ToString());
        Assert.NotNull(GameObject.Find("can5"));
        // Five more sharks end the new game, so its menu button is shown.
        Touch(Praz("targetGenerator", 0), 5);
        Program.Command("tap gameOverBtnMenu");
        Assert.Equal(1, Engine.Scene);
    }

    [Fact]
    public void TheSeaShowsSuccessAndOpensTheMenu()
    {
        var ship = Play();
        // At y -10 the player overlaps the sea box.
        MoveTo(ship, 155, -10);
        Assert.NotNull(GameObject.Find("sucText2"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level2"));
        Wait(0.5f);
        Assert.Equal(1, Engine.Scene);
    }

    [Fact]
    public void ShieldTurnsSharksIntoPointsForSeventeenSeconds()
    {
        var ship = Play();
        var animator = ship.GetComponent<Animator>();
        Touch(Shield());
        Assert.True(animator.GetBool("Shield"));
        // Raising the speed shows that the end of the shield brings it back to 15.
        ship.speed *= 1.01f;
        Touch(Praz("targetGenerator", 0));
        Assert.NotNull(GameObject.Find("can5"));
        Assert.Equal("+10", Text("plusPointText"));
        // Lifted to y 200, the ship meets nothing while the shield runs out.
        MoveTo(ship, ship.transform.position.x, 200);
        Wait(14.8f);
        Assert.False(animator.GetBool("ShieldFinishing"));
        // ShieldFinishing starts at 15 seconds, and both flags are off by 17.
        Wait(0.2f);
        Assert.True(animator.GetBool("ShieldFinishing"));
        Wait(2);
        Assert.False(animator.GetBool("Shield") || animator.GetBool("ShieldFinishing"));
        Assert.Equal(15, ship.speed);
        MoveTo(ship, ship.transform.position.x, 10);
        Touch(Praz("targetGenerator", 0));
        Assert.Null(GameObject.Find("can5"));
    }

    [Fact]
    public void GeneratorsBuildTheChosenLevelAhead()
    {
        var ship = Play("Level2");
        // At y 200 and speed 100, the ship touches nothing while the generators build ahead of it
        // for 500 frames.
        MoveTo(ship, 155, 200);
        ship.speed = 100;
        var behind = GameObject.Find("PlatformDestructionPoint").transform;
        var seen = new HashSet<GameObject>(Engine.Live());
        var groups = new List<string>();
        for (int frame = 0; frame < 500; frame++)
        {
            Engine.Step();
            // HashSet.Add is true only on a first sighting, so fresh holds just the objects
            // spawned this frame.
            var fresh = Engine.Live().Where(seen.Add).ToList();
            foreach (var o in fresh)
            {
                var target = o.GetComponent<Target>();
                if (target != null)
                {
                    Assert.InRange(int.Parse(o.name.Substring("target".Length)), 15, 29);
                    if (target.air) Assert.InRange(o.transform.position.y, 11, 17);
                    else Assert.Equal(3, o.transform.position.y);
                }
                if (o.tag == "taban") Assert.Equal("platform2", o.name);
                if (o.tag == "shield") Assert.True(o.transform.position.x > ship.transform.position.x);
            }
            var pickups = string.Join(" ", fresh.Where(o => o.tag == "coin" || o.tag == "diamond").Select(o => o.tag));
            if (pickups != "") groups.Add(pickups);
            Assert.DoesNotContain(Engine.Live(), o => o.tag == "taban" && o.transform.position.x < behind.position.x);
        }
        Assert.Contains(seen, o => o.tag == "shield");
        Assert.Contains("diamond", groups);
        // Each frame spawns either one diamond or one to eight coins.
        Assert.All(groups, g => Assert.Matches("^(diamond|coin( coin){0,7})$", g));
    }

    [Fact]
    public void JeromTakesTheJetsPlace()
    {
        var ship = Play(key: "choice");
        Assert.Null(GameObject.Find("ship"));
        Assert.Equal(1, ship.GetComponent<Animator>().GetInteger("Karakter"));
        Assert.All(new[] { "can", "pcan" }.SelectMany(icon => Enumerable.Range(1, 5).Select(i => GameObject.Find(icon + i))),
            o => Assert.Equal("kwa_kafa", o.GetComponent<Image>().sprite.name));
        // Playing again with no key brings the ship picture back.
        Play();
        Assert.NotNull(GameObject.Find("ship"));
    }
}
