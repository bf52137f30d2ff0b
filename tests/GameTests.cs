/*
 * Plays the game's scripts end to end on the stub engine. Each test builds a scene through
 * Program, advances it with Engine.Run in 0.02-second frames, and checks scene objects,
 * SaveManager's state, save.xml and the console text. The constructor runs before each test, so
 * every test starts with no save file and its own output writer. That writer picks up the stub's
 * "Sound:" lines and Program's prints. Rebuilding a scene makes a new SaveManager that reads
 * save.xml, which is how the tests tell a saved change from one held only in memory.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game, played through the scenes as the example host builds them. The tests share one scene
// and one save file, so they stay in this one class, which runs one test at a time.
public class GameTests
{
    /// <summary>
    /// Collects every Console line of one test, including "Sound: " plus a clip name from the
    /// stub's PlayOneShot.
    /// </summary>
    StringWriter output = new StringWriter();

    public GameTests()
    {
        // With no save.xml, SaveManager.Awake starts from a fresh SaveState. The relative path is
        // the working directory, which is where the stub puts persistentDataPath.
        File.Delete("save.xml");
        Console.SetOut(output);
    }

    /// <summary>
    /// One case per Unlock handler: price is the exact gold it costs, flag is the SaveState field
    /// it sets to 1, and item is the name of the shop object it hides.
    /// </summary>
    [Theory]
    [InlineData("UnlockYellowMain", 5, "YM", "YelM")]
    [InlineData("UnlockYellowSecondary", 5, "YS", "YelS")]
    [InlineData("UnlockLightBlueMain", 5, "LBM", "LigBluM")]
    [InlineData("UnlockLightBlueSecondary", 5, "LBS", "LigBluS")]
    [InlineData("UnlockGreenMain", 20, "GM", "GreM")]
    [InlineData("UnlockGreenSecondary", 20, "GS", "GreS")]
    [InlineData("UnlockBlueMain", 20, "BM", "BluM")]
    [InlineData("UnlockBlueSecondary", 20, "BS", "BluS")]
    [InlineData("UnlockWhiteMain", 10, "WM", "WhitM")]
    [InlineData("UnlockWhiteSecondary", 10, "WS", "WhitS")]
    [InlineData("UnlockBlackMain", 10, "BlaM", "BlaM")]
    [InlineData("UnlockBlackSecondary", 10, "BlaS", "BlaS")]
    [InlineData("UnlockRandomMain", 50, "RanM", "RanM")]
    [InlineData("UnlockRandomSecondary", 50, "RanS", "RanS")]
    [InlineData("UnlockBlueLaser", 20, "BlueLaser", "BluL")]
    [InlineData("UnlockRedLaser", 20, "RedLaser", "RedL")]
    public void ExactGoldBuysTheItemHidesItAndSavesIt(string handler, int price, string flag, string item)
    {
        var shop = Program.BuildShop();
        SaveManager.Instance.state.Gold = price;
        // One frame lets the shop's scripts run, so the gold text reflects the gold set just
        // above.
        Engine.Run(Time.deltaTime);
        Assert.Equal("Gold: " + price, shop.GoldScore.text);

        typeof(ShopUnlocks).GetMethod(handler).Invoke(shop, null);
        Engine.Run(Time.deltaTime);
        Assert.Equal("Gold: 0", shop.GoldScore.text);
        Assert.Null(GameObject.Find(item));

        // Rebuilding the shop wakes a new SaveManager that reads save.xml, so the two checks below
        // prove the purchase was written to the file.
        Program.BuildShop();
        Assert.Equal(0, SaveManager.Instance.state.Gold);
        Assert.Equal(1, typeof(SaveState).GetField(flag).GetValue(SaveManager.Instance.state));
    }

    [Fact]
    public void RefusedPurchaseSavesNothingFlashesTheGoldAndPreviewsKeepChanging()
    {
        var shop = Program.BuildShop();
        // One gold below the random preview's price of 50, after 75 frames of play.
        SaveManager.Instance.state.Gold = 49;
        Engine.Run(1.5f);
        shop.UnlockRandomMain();
        Engine.Run(Time.deltaTime);
        // The constructor removed save.xml, so its absence shows the refused purchase wrote
        // nothing.
        Assert.False(File.Exists("save.xml"));
        Assert.Equal(49, SaveManager.Instance.state.Gold);
        Assert.Equal(Color.red, shop.GoldScore.color);

        // A second later the gold text is back to the shade BuildShop gave it.
        Engine.Run(1f);
        Assert.Equal(new Color(0.788f, 0.643f, 0.047f, 255f), shop.GoldScore.color);
        var preview = shop.RandomMain.color;
        Engine.Run(1f);
        Assert.NotEqual(preview, shop.RandomMain.color);
    }

    [Fact]
    public void ShopTakesTypedCommands()
    {
        Program.BuildShop();
        SaveManager.Instance.state.Gold = 5;
        // Play builds its own shop, whose SaveManager reloads save.xml, so the 5 gold must be on
        // disk to reach it.
        SaveManager.Instance.Save();
        // Buys the yellow main item with exactly 5 gold, waits 50 frames, then sends a word Play
        // does not know.
        Program.Play("shop", new StringReader("UnlockYellowMain\nwait 1\nfly\n"));
        // The Shown line now starts at YelS, so no item listed ahead of it is still found.
        Assert.Contains("Shown: YelS", output.ToString());
        Assert.Contains("Unknown command: fly", output.ToString());
    }

    [Fact]
    public void ThrusterTakesTheSavedColour()
    {
        Program.BuildGame();
        SaveManager.Instance.state.ShipThrusterColourR = 128;
        SaveManager.Instance.state.ShipThrusterColourB = 255;
        Engine.Run(Time.deltaTime);
        var colour = GameObject.Find("BigThrust").GetComponent<MeshRenderer>().materials[0].color;
        // 128 / 255 is about 0.502, and 255 / 255 is exactly 1.
        Assert.Equal(0.502f, colour.r, 3);
        Assert.Equal(1f, colour.b);
    }

    [Fact]
    public void SpawnerPutsRocksThatFlyAtTheShipSpinning()
    {
        var spawner = Program.BuildGame();
        // Only the rock prefab stays in Enemy, so every spawn is a rock.
        spawner.Enemy = new[] { spawner.Enemy[0] };
        var ship = GameObject.Find("Ship").transform.position;
        Engine.Run(Time.deltaTime);
        var rock = GameObject.Find("SmallRock(Clone)");
        var start = rock.transform.position;
        // The first rock appears a few units right of the spawner at (600, 440), at the spawner's
        // height.
        Assert.InRange(start.x, 605, 609);
        Assert.Equal(440, start.y);

        Engine.Run(1f);
        // Over 50 frames the rock closes 10 units on the ship, so it moves 10 units a second.
        Assert.Equal(Vector3.Distance(start, ship) - 10, Vector3.Distance(rock.transform.position, ship), 2);
        Assert.NotEqual(0, rock.transform.rotation.eulerAngles.z);

        Engine.Run(3f);
        var next = Engine.Scene.Last(g => g.name == "SmallRock(Clone)");
        Assert.NotSame(rock, next);
        Assert.Equal(440, next.transform.position.y);

        // About 100 seconds later the newest rock is still within a unit of the spawn height, so
        // spawning has kept going.
        Engine.Run(99.8f);
        Assert.InRange(Engine.Scene.Last(g => g.name == "SmallRock(Clone)").transform.position.y, 439, 440);
    }

    [Fact]
    public void ShieldStopsOneRockAndTheNextHitsTheShip()
    {
        var spawner = Program.BuildGame();
        spawner.Enemy = new[] { spawner.Enemy[0] };
        var ship = GameObject.Find("Ship").GetComponent<ShipTurn>();
        var barrier = GameObject.Find("Barrier");
        // From about 52 units away at 10 units a second, the first rock reaches the barrier's
        // contact distance (20 plus the rock's own radius) after roughly 3 seconds, inside these
        // 4.
        Engine.Run(4f);
        Assert.Contains("Sound: ShieldSound", output.ToString());
        Assert.False(barrier.GetComponent<SphereCollider>().enabled);
        Assert.False(barrier.GetComponent<MeshRenderer>().enabled);
        Assert.Null(GameObject.Find("SmallRock(Clone)"));
        Assert.Equal(100, ship.Health);

        // With the barrier off, the next rock reaches the ship. The hit costs 30 health and leaves
        // a ShipHit clone at the ship's centre.
        Engine.Run(6f);
        Assert.Contains("Sound: ShipHitSound", output.ToString());
        Assert.Equal(70, ship.Health);
        Assert.Equal(new Vector3(640, 400, -592), GameObject.Find("ShipHit(Clone)").transform.position);
        Assert.Equal(1, Engine.Scene.Count(g => g.name == "SmallRock(Clone)"));
    }

    [Fact]
    public void BulletBreaksARockIntoAnExplosionThatLastsTwoSeconds()
    {
        var spawner = Program.BuildGame();
        spawner.Enemy = new[] { spawner.Enemy[0] };
        Engine.Run(1f);
        var rock = GameObject.Find("SmallRock(Clone)");
        // A bullet placed on the rock's centre overlaps it on the next frame's contact check.
        Program.Shoot(rock.transform.position.x, rock.transform.position.y);
        Engine.Run(Time.deltaTime);
        Assert.Null(GameObject.Find("SmallRock(Clone)"));
        var explosion = GameObject.Find("SmallExplosion(Clone)").transform.position;
        // The explosion appears 0 to 6 units from the rock's last position in both x and y.
        Assert.InRange(explosion.x - rock.transform.position.x, 0, 6);
        Assert.InRange(explosion.y - rock.transform.position.y, 0, 6);

        // Two seconds on, the explosion clone is gone.
        Engine.Run(2f);
        Assert.Null(GameObject.Find("SmallExplosion(Clone)"));
    }

    [Fact]
    public void PowerUpSpinsOutlastsARockAndABulletTakesIt()
    {
        var spawner = Program.BuildGame();
        // The rock prefab is kept before Enemy is cut to the power-up alone, so the test can clone
        // a rock by hand.
        var rock = spawner.Enemy[0];
        spawner.Enemy = new[] { spawner.Enemy[1] };
        Engine.Run(Time.deltaTime);
        var powerUp = GameObject.Find("TurnPowerUp(Clone)");
        Engine.Run(1f);
        // 45 degrees after 50 frames means the power-up spins at 45 degrees a second.
        Assert.Equal(45, powerUp.transform.rotation.eulerAngles.z, 3);

        var at = powerUp.transform.position;
        // Instantiate wakes the clone and puts it in play on top of the power-up; the power-up
        // survives the overlap.
        UnityEngine.Object.Instantiate(rock, at, powerUp.transform.rotation);
        Engine.Run(Time.deltaTime);
        Assert.NotNull(GameObject.Find("TurnPowerUp(Clone)"));

        // A bullet on the power-up sets both ship flags, plays the ding and removes the power-up.
        Program.Shoot(at.x, at.y);
        Engine.Run(Time.deltaTime);
        var ship = GameObject.Find("Ship").GetComponent<ShipTurn>();
        Assert.True(ship.PowerActive);
        Assert.True(ship.QuickTurn);
        Assert.Contains("Sound: Ding", output.ToString());
        Assert.Null(GameObject.Find("TurnPowerUp(Clone)"));
    }
}
