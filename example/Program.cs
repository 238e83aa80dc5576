// Example host: it does the engine's part for the game's scripts, on the stand-in in stubs/UnityEngine.
// It lays out the scene, runs the frames, turns typed commands into button clicks and prints the screen.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Building the game adds every object to the scene, and the first frame runs each script's Start
// and prints the opening screen.
var game = new Game();
game.Frame();
// Reads commands until input ends. Each recognised command acts on the scene and is followed by a
// printed frame.
for (string line; (line = Console.ReadLine()) != null;)
{
    switch (line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        case ["click"]: game.click.Clicked(); break;
        case ["cheat"]: game.cheat.Clicked(); break;
        // The index must name an existing producer, so "buy 2" or "buy x" falls through to the
        // help text.
        case ["buy", var n] when int.TryParse(n, out var i) && i >= 0 && i < game.producers.Length: game.producers[i].PurchasedItem(); break;
        case ["upgrade"]: game.upgrade.PurchasedUpgrade(); break;
        case ["spawn"]: game.spawner.SpawnBild(); break;
        case ["wait", var s] when int.TryParse(s, out var seconds):
            // Each step is one simulated second, so a coroutine waiting a second resumes once per
            // step. Zero or a negative count runs no such frames.
            for (var k = 0; k < seconds; k++) Scene.RunFrame(1);
            break;
        case ["fall"]:
            // Imitates each spawned image touching the floor's collider, which the tests show
            // removes it from the scene.
            foreach (var image in Game.Spawned()) image.SendMessage("OnTriggerEnter2D", game.floor);
            break;
        case ["gizmos"]:
            // Sends the editor's selection message to the four objects given a centre and size, so
            // their gizmo drawing is printed.
            foreach (var selected in new Component[] { game.click, game.spawner, game.producers[0], game.producers[1] })
                selected.gameObject.SendMessage("OnDrawGizmosSelected");
            break;
        default:
            Console.WriteLine("commands: click, cheat, buy N (0-1), upgrade, spawn, wait S, fall, gizmos");
            // Skips the frame below, so an unknown command neither advances the game nor reprints
            // the screen.
            continue;
    }
    // A zero-second frame lets Update refresh labels and button colours before the screen is
    // printed.
    game.Frame();
}

// The game's scene, laid out with the values an editor would give its objects.
public class Game
{
    public static readonly Color Affordable = new Color(0, 1, 0, 1), Standard = new Color(1, 1, 1, 1);
    /// <summary>
    /// Field initialisers run in order before the constructor body, so these objects lead the scene
    /// list and therefore the printed screen.
    /// </summary>
    public readonly Collider2D floor = Make<Collider2D>("Floor");
    public readonly Click click = Make<Click>("BigCookie");
    public readonly Cooooookies cheat = Make<Cooooookies>("CheatCookie");
    public readonly RandomPosition spawner = Make<RandomPosition>("Spawner");
    public readonly UPSManager[] producers;
    public readonly UpgradeManager upgrade;
    public readonly KakaPerSec kps = Make<KakaPerSec>("KakaPerSec");

    public Game()
    {
        var image = Prefab("CookieImage");
        // The big cookie and the spawner share this prefab. Its Destoy component is handed the
        // floor's object, the one collider the tests show removes a clone.
        image.AddComponent<Destoy>().collider123 = floor.gameObject;
        (click.Bildprefab, click.center, click.size, click.KakCount, click.kpk) = (image, new Vector3(0, 4, 0), new Vector3(4, 1, 0), Make<Text>("KakCount"), Make<Text>("kpk"));
        cheat.click = click;
        (spawner.Bildprefab, spawner.center, spawner.size) = (image, new Vector3(0, 8, 0), new Vector3(10, 1, 0));
        producers = new[] { Producer("Cursor", 15, 1, -3), Producer("Grandma", 100, 5, 3) };
        upgrade = Button<UpgradeManager>("Upgrade");
        (upgrade.itemName, upgrade.cost, upgrade.clickPower, upgrade.click, upgrade.itemInfo, upgrade.affordable, upgrade.standard) = ("Click power", 100, 1, click, Make<Text>("Info"), Affordable, Standard);
        (kps.kpsDisplay, kps.click, kps.items) = (Make<Text>("kpsDisplay"), click, producers);
    }

    UPSManager Producer(string name, float cost, int tickValue, float x)
    {
        var p = Button<UPSManager>(name);
        (p.itemName, p.cost, p.tickValue, p.click, p.itemInfo, p.affordable, p.standard) = (name, cost, tickValue, click, Make<Text>("Info"), Affordable, Standard);
        (p.Bildprefab, p.randomMin, p.randomMax, p.center, p.size) = (Prefab(name + "Image"), 0.5f, 1.5f, new Vector3(x, -2, 0), new Vector3(2, 2, 0));
        return p;
    }

    static T Make<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    // A prefab is an asset, not part of the scene.
    static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        // GameObject's constructor always adds itself to the scene, so the prefab is taken out
        // again. Frame does not print it, and Spawned counts only the copies Instantiate makes.
        Scene.Objects.Remove(prefab);
        return prefab;
    }

    // A shop button: its Image, and a child holding the Slider.
    static T Button<T>(string name) where T : Component, new()
    {
        var button = Make<T>(name);
        button.gameObject.AddComponent<Image>();
        // The Slider lives on a child object. It is found later through GetComponentInChildren's
        // search of objects whose parent is the button.
        Make<Slider>("Slider").gameObject.transform.parent = button.gameObject.transform;
        return button;
    }

    public static GameObject[] Spawned() => Scene.Objects.Where(o => o.name.EndsWith("(Clone)")).ToArray();

    // A frame in which no time passes, then what the screen shows.
    public void Frame()
    {
        Scene.RunFrame(0);
        foreach (var o in Scene.Objects)
            if (o.GetComponent<Text>() is Text text) Console.WriteLine(text.text);
            else if (o.GetComponent<Image>() is Image image)
                Console.WriteLine($"[{o.name}] {image.GetComponentInChildren<Slider>().value:0.#}%" + (image.color == Affordable ? ", affordable" : ""));
        Console.WriteLine($"spawned images: {Spawned().Length}");
    }
}
