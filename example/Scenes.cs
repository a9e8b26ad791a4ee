// The three scenes by build index, built in code with just the objects, fields and button wiring
// that the scripts look up or bind. There is no art: images are blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The array index is the build index that Engine.Load takes: 0 splash, 1 menu, 2 game.
    /// </summary>
    public static void Register() => Engine.Scenes = new Action[] { Splash, Menu, Game };

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var o = new GameObject(name);
        // The parent is set first because the parent setter keeps the world position; x and y then
        // become offsets from the parent, or world coordinates when there is no parent.
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y);
        return o;
    }

    static GameObject Picture(string name, Transform parent = null)
    {
        var o = Make(name, parent);
        o.AddComponent<Image>();
        return o;
    }

    static Button Tap(string name, Action handler, Transform parent = null)
    {
        // The handler may be null; Program's tap then invokes nothing but still runs its two
        // frames.
        var b = Picture(name, parent).AddComponent<Button>();
        b.onClick = handler;
        return b;
    }

    static Text Label(string name, string text = "")
    {
        // Labels are never parented and carry no Image, so the listing shows them only as texts.
        var t = Make(name).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static GameObject Hidden(GameObject o)
    {
        // GameObject.Find skips inactive objects, and their scripts get no calls until they are
        // activated; returning the object lets the call sit inside an assignment.
        o.SetActive(false);
        return o;
    }

    static void Splash()
    {
        var splash = Make("SplashScreen").AddComponent<SplashScreen>();
        splash.btnPlay = Tap("btnPlay", splash.btnPlayClicked);
        splash.btnSound = Tap("btnSound", splash.btnSoundClicked);
        splash.btnSoundPassive = Tap("btnSoundPassive", splash.btnSoundPassiveClicked);
        // The passive sound button starts hidden, so at first only btnSound can be tapped.
        Hidden(splash.btnSoundPassive.gameObject);
        var hero = Make("SelectHero").AddComponent<SelectHero>();
        Tap("Jet", hero.Jet);
        Tap("Jerom", hero.Jerom);
        Tap("showInterstitialAd", hero.showInterstitialAd);
    }

    static void Menu()
    {
        var menu = Make("MainMenu").AddComponent<MainMenu>();
        menu.btnRight = Tap("btnRight", menu.btnRightClicked);
        menu.btnLeft = Tap("btnLeft", menu.btnLeftClicked);
        menu.btnLevel1 = Tap("btnLevel1", menu.btnLevel1Clicked);
        menu.btnLevel2 = Tap("btnLevel2", menu.btnLevel2Clicked);
        menu.btnLevel3 = Tap("btnLevel3", menu.btnLevel3Clicked);
        menu.btnLevel4 = Tap("btnLevel4", menu.btnLevel4Clicked);
        // The greyed-out buttons of locked levels do nothing.
        menu.btnLevel2Passive = Tap("btnLevel2Passive", null);
        menu.btnLevel3Passive = Tap("btnLevel3Passive", null);
        menu.btnLevel4Passive = Tap("btnLevel4Passive", null);
        Tap("btnExit", menu.btnExitClicked);
        Tap("level1", menu.level1);
        Tap("levelCharacter", menu.levelCharacter);
    }

    static void Game()
    {
        // The player starts at (155, 10); its children move with it because a child's world
        // position is the parent's plus its local offset: fire point 1 ahead, destruction point 40
        // behind, generation point 60 ahead.
        var player = Make("player", null, 155, 10);
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        var ship = player.AddComponent<ship>();
        player.AddComponent<shipAndroid>();
        Make("firePoint", player.transform, 1, 0);
        Picture("ship", player.transform);
        Make("PlatformDestructionPoint", player.transform, -40, 0);
        // All three PlatformGenerators and the topGenerator take this point as their
        // generationPoint.
        var ahead = Make("generationPoint", player.transform, 60, 0).transform;

        ship.speed = 15;
        // maxcan matches the five life icons can1 to can5 held in canlar; pcan1 to pcan5 can only
        // be reached by name.
        ship.maxcan = 5;
        ship.canlar = Enumerable.Range(1, 5).Select(i => Picture("can" + i)).ToArray();
        for (int i = 1; i <= 5; i++) Picture("pcan" + i);
        // The clips carry only names, which the stubbed AudioSource prints when one plays.
        ship.sesler = new[] { "coin", "crash", "fire", "shield" }.Select(n => new AudioClip { name = n }).ToArray();
        ship.AltinText = Label("AltinText");
        ship.CoinText = Label("CoinText");
        ship.LevelText = Label("LevelText");
        // The success text, the point popup and the game-over panel all start hidden.
        ship.sucText2 = Hidden(Label("sucText2", "Success!").gameObject);
        ship.plusPointText = Hidden(Label("plusPointText").gameObject);
        ship.gameOverPanel = Hidden(Make("gameOverPanel"));
        // Both game-over buttons are children of the hidden panel, so they stay inactive until it
        // is shown; the restart button is green and the menu button red.
        ship.gameOverBtnRestart = Tap("gameOverBtnRestart", ship.RestartGame, ship.gameOverPanel.transform);
        ship.gameOverBtnRestart.GetComponent<Image>().color = new Color(0, 1, 0);
        ship.gameOverBtnMenu = Tap("gameOverBtnMenu", ship.LoadMenu, ship.gameOverPanel.transform);
        ship.gameOverBtnMenu.GetComponent<Image>().color = new Color(1, 0, 0);
        Tap("Menu", ship.Menu);
        ship.level1Back = Picture("level1Back");
        ship.level2Back = Picture("level2Back");
        ship.level3Back = Picture("level3Back");
        ship.level4Back = Picture("level4Back");
        // Because they are marked as prefabs, the trail and the flash stay out of the scene until
        // copies are instantiated.
        ship.bulletTrailPrefab = Engine.Prefab(new GameObject("bulletTrail")).AddComponent<MoveTrail>().transform;
        ship.MazzleFlashEffectPrefab = Engine.Prefab(new GameObject("muzzleFlash")).transform;
        ship.androidPanel = Make("androidPanel");
        // These eight pictures are the only names Program accepts for hold and release.
        foreach (var control in new[] { "sol", "sag", "yukari", "asagi", "exay", "axay", "axey", "exey" })
            Picture(control, ship.androidPanel.transform);

        // The platform generator starts at x 100 with an empty praz; its four platforms, each a 48
        // by 2 box tagged taban, go into their own fields.
        var platforms = Generator("platformGenerator", 100, 0, 12, new GameObject[0], ahead);
        platforms.platform = Piece("platform", "taban", 48, 2);
        platforms.platform2 = Piece("platform2", "taban", 48, 2);
        platforms.platform3 = Piece("platform3", "taban", 48, 2);
        platforms.platform4 = Piece("platform4", "taban", 48, 2);
        // Fifty targets on a line at y 3, 12 apart, with random set.
        Generator("targetGenerator", 160, 3, 12, Enumerable.Range(0, 50).Select(TargetPiece).ToArray(), ahead).random = true;
        // Coins start at x 130 with no gap; praz[0] is the coin and praz[1] the diamond.
        var coins = Generator("coinGenerator", 130, 0, 0, new[] { Coin("coin", false), Coin("diamond", true) }, ahead);
        coins.random = coins.coinGenerator = true;
        var top = Make("topGenerator", null, 200, 14).AddComponent<topGenerator>();
        top.generationPoint = ahead;
        top.distancebetween = 150;
        top.random = true;
        top.praz = new[] { Piece("shield", "shield") };
        // The sea is a box a million units wide and 2 high at y -10, so it lies under the whole
        // run.
        var sea = Make("sea", null, 0, -10);
        sea.tag = "sea";
        sea.AddComponent<BoxCollider2D>().size = new Vector2(1000000, 2);
    }

    static PlatformGenerator Generator(string name, float x, float y, float gap, GameObject[] praz, Transform generationPoint)
    {
        var g = Make(name, null, x, y).AddComponent<PlatformGenerator>();
        g.distancebetween = gap;
        g.praz = praz;
        g.generationPoint = generationPoint;
        return g;
    }

    /// <summary>A prefab that the generators spawn, with a box, removed once it is behind the player.</summary>
    static GameObject Piece(string name, string tag, float width = 1, float height = 1)
    {
        // The name and tag are set before the prefab mark, and the box defaults to 1 by 1; clones
        // drop the mark, so only they take part in the scene.
        var o = Engine.Prefab(new GameObject(name) { tag = tag });
        o.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        o.AddComponent<PlatformDestroyer>();
        return o;
    }

    /// <summary>Every third target is a shark, every other one flies, and some move about.</summary>
    static GameObject TargetPiece(int i)
    {
        // For example, i = 3 gives a flying shark with enemy2, i = 0 gives a shark on the ground
        // with no mover, and i = 2 gives an ordinary target on the ground.
        var o = Piece("target" + i, i % 3 == 0 ? "shark" : "Untagged");
        o.AddComponent<Target>().air = i % 2 == 1;
        if (i % 5 == 1) o.AddComponent<enemy>();
        if (i % 5 == 3) o.AddComponent<enemy2>();
        return o;
    }

    static GameObject Coin(string tag, bool diamond)
    {
        var o = Piece(tag, tag);
        // The tag doubles as the name, and isDiamond tells the two pickups apart.
        o.AddComponent<TargetShield>().isDiamond = diamond;
        return o;
    }
}
