// The host's part, in place of the editor's scenes and the player: it builds the shop or the game
// scene with the engine stand-in, plays it, and takes typed commands in place of clicks and shots.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Holds only the GameObject fields declared on ShopUnlocks itself, so GoldScore (a Text) and
    /// the two Image previews are left out. BuildShop fills these fields by reflection, and Print
    /// lists the ones GameObject.Find still reaches by field name.
    /// </summary>
    static FieldInfo[] Items = typeof(ShopUnlocks).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
        .Where(f => f.FieldType == typeof(GameObject)).ToArray();

    /// <summary>
    /// Clearing Engine.Scene drops every object of an earlier scene. AddComponent wakes the new
    /// SaveManager at once, so it has loaded save.xml, or a fresh state, before the shop is wired.
    /// </summary>
    public static ShopUnlocks BuildShop()
    {
        Engine.Scene.Clear();
        new GameObject("SaveManager").AddComponent<SaveManager>();
        var shop = new GameObject("Shop").AddComponent<ShopUnlocks>();
        shop.GoldScore = new GameObject("GoldScore").AddComponent<Text>();
        shop.GoldScore.color = new Color(0.788f, 0.643f, 0.047f, 255f);
        shop.RandomMain = new GameObject("RandomMain").AddComponent<Image>();
        shop.RandomSecondary = new GameObject("RandomSecondary").AddComponent<Image>();
        // Each shop item is a bare object named exactly like its field, so the field name given to
        // GameObject.Find matches it.
        foreach (var item in Items)
        {
            item.SetValue(shop, new GameObject(item.Name));
        }
        return shop;
    }

    /// <summary>
    /// Follows the same order as BuildShop: a cleared scene, a SaveManager that loads at once, then
    /// the ship, its barrier, plain named objects and the two prefabs for the spawner.
    /// </summary>
    public static SpawnObjects BuildGame()
    {
        Engine.Scene.Clear();
        new GameObject("SaveManager").AddComponent<SaveManager>();
        var ship = new GameObject("Ship");
        ship.tag = "Player";
        // Everything that must touch shares z = -592, because the stub's contact test measures
        // full 3D distance. The ship sits 40 right of and 40 below the spawner, about 56.6 units
        // away.
        ship.transform.position = new Vector3(640, 400, -592);
        ship.AddComponent<SphereCollider>().radius = 5;
        var shipTurn = ship.AddComponent<ShipTurn>();
        shipTurn.HitSound = Sound(ship, "ShipHitSound");
        shipTurn.ShieldSound = Sound(ship, "ShieldSound");
        // The barrier shares the ship's centre with radius 20, so a rock touches the barrier well
        // before it reaches the ship's radius of 5.
        var barrier = new GameObject("Barrier");
        barrier.tag = "Shield";
        barrier.transform.position = ship.transform.position;
        barrier.AddComponent<SphereCollider>().radius = 20;
        barrier.AddComponent<MeshRenderer>();
        // Bare named objects that stay in play; the tests look for their clones,
        // SmallExplosion(Clone) and ShipHit(Clone).
        new GameObject("SmallExplosion");
        new GameObject("ShipHit");
        Sound(new GameObject("DingSound"), "Ding");
        var thrust = new GameObject("BigThrust");
        thrust.AddComponent<MeshRenderer>();
        thrust.AddComponent<ThrusterColourChanger>();
        // Prefabs leave Engine.Scene, so they get no frames, no contacts and no Find hits. A
        // component added after removal still runs Awake at once, and Instantiate copies it into
        // clones that join the scene.
        var rock = Prefab("SmallRock");
        rock.AddComponent<SmallRockControl>();
        var powerUp = Prefab("TurnPowerUp");
        powerUp.AddComponent<TurningPowerUp>();
        var spawner = new GameObject("Spawner");
        spawner.transform.position = new Vector3(600, 440, -592);
        var spawn = spawner.AddComponent<SpawnObjects>();
        // The tests rely on this order, taking Enemy[0] as the rock and Enemy[1] as the power-up.
        spawn.Enemy = new[] { rock, powerUp };
        return spawn;
    }

    static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        prefab.AddComponent<SphereCollider>();
        Engine.Scene.Remove(prefab);
        return prefab;
    }

    /// <summary>
    /// The clip is only a name, which the stub's PlayOneShot prints after "Sound: ".
    /// </summary>
    static AudioSource Sound(GameObject on, string clip)
    {
        var source = on.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }

    // A bullet where the ship's gun would put one; it lasts one second.
    public static void Shoot(float x, float y)
    {
        var bullet = new GameObject("Bullet");
        bullet.tag = "Bullet";
        bullet.transform.position = new Vector3(x, y, -592);
        bullet.AddComponent<SphereCollider>().radius = 2;
        UnityEngine.Object.Destroy(bullet, 1f);
    }

    // Plays a scene from typed commands, one a line; a press or a shot runs one frame.
    public static void Play(string scene, TextReader input)
    {
        ShopUnlocks shop = null;
        if (scene == "shop") shop = BuildShop();
        else if (scene == "game") BuildGame();
        else
        {
            Console.WriteLine("Start with: shop or game");
            return;
        }
        // One frame runs before the first print, so every script's Start has run.
        Engine.Run(Time.deltaTime);
        Print(shop);
        string line;
        while ((line = input.ReadLine()) != null)
        {
            // Empty entries are dropped, so "wait   1" still reads as two words.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float seconds, x, y;
            // In the shop, the whole line must exactly name a public ShopUnlocks method starting
            // with Unlock. A line with extra spaces or words finds no method and falls through to
            // the later cases.
            var handler = shop != null && line.StartsWith("Unlock") ? typeof(ShopUnlocks).GetMethod(line) : null;
            // A wait runs Math.Round(seconds / 0.02) frames: "wait 1" gives 50, while "wait 0.01"
            // rounds 0.5 to even, 0, and runs none.
            if (words.Length == 2 && words[0] == "wait" && Number(words[1], out seconds))
            {
                Engine.Run(seconds);
            }
            else if (handler != null)
            {
                handler.Invoke(shop, null);
                Engine.Run(Time.deltaTime);
            }
            else if (shop == null && words.Length == 3 && words[0] == "shoot" && Number(words[1], out x) && Number(words[2], out y))
            {
                Shoot(x, y);
                Engine.Run(Time.deltaTime);
            }
            else
            {
                Console.WriteLine("Unknown command: " + line);
                // Skips the print, so an unknown command reports only itself.
                continue;
            }
            Print(shop);
        }
    }

    static bool Number(string word, out float value)
    {
        // Invariant culture keeps "0.5" a decimal whatever the machine's locale;
        // NumberStyles.Float also accepts a sign and an exponent.
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    static void Print(ShopUnlocks shop)
    {
        if (shop != null)
        {
            Console.WriteLine(shop.GoldScore.text + " in " + shop.GoldScore.color);
            // An item counts as shown only while Find reaches it, so an inactive object or one
            // taken out of the scene is left out.
            Console.WriteLine("Shown: " + string.Join(" ", Items.Where(i => GameObject.Find(i.Name) != null).Select(i => i.Name)));
            Console.WriteLine("Previews: " + shop.RandomMain.color + " " + shop.RandomSecondary.color);
            return;
        }
        // With no shop, the scene is the game, and these names are the ones BuildGame gave.
        var ship = GameObject.Find("Ship").GetComponent<ShipTurn>();
        Console.WriteLine("Health " + ship.Health + ", Barrier " + (GameObject.Find("Barrier").GetComponent<SphereCollider>().enabled ? "on" : "off")
            + ", PowerActive " + ship.PowerActive + ", QuickTurn " + ship.QuickTurn + ", thruster " + GameObject.Find("BigThrust").GetComponent<MeshRenderer>().materials[0].color);
        // Only clones are listed, since Instantiate names each one after its original plus
        // (Clone).
        foreach (var g in Engine.Scene)
        {
            if (g.name.EndsWith("(Clone)")) Console.WriteLine("  " + g.name + " at " + g.transform.position);
        }
    }

    static void Main(string[] args)
    {
        // With no argument the scene name is empty, so Play prints how to start and returns.
        Play(args.Length > 0 ? args[0] : "", Console.In);
    }
}
