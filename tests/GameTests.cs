using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static readonly Color Green = new Color(0, 1, 0, 1), Grey = new Color(1, 1, 1, 1);

    public GameTests() => Scene.Objects.Clear();

    static T Make<T>() where T : Component, new() => new GameObject("Bild").AddComponent<T>();

    static GameObject[] Spawned() => Scene.Objects.Where(o => o.name == "Bild(Clone)").ToArray();

    static void InBox(GameObject o, float x) => Assert.InRange(o.transform.position.x, x - 1, x + 1);

    static Click BigCookie(float kaka)
    {
        var click = Make<Click>();
        (click.kaka, click.KakCount, click.kpk, click.Bildprefab) = (kaka, Make<Text>(), Make<Text>(), new GameObject("Bild"));
        return click;
    }

    // A shop button as the game lays it out: an Image, and a child holding the Slider.
    static T Button<T>() where T : Component, new()
    {
        var button = Make<T>();
        button.gameObject.AddComponent<Image>();
        Make<Slider>().gameObject.transform.parent = button.gameObject.transform;
        return button;
    }

    static UPSManager Producer(Click click, int tickValue)
    {
        var p = Button<UPSManager>();
        (p.click, p.cost, p.tickValue, p.itemName, p.itemInfo, p.affordable, p.standard) = (click, 15, tickValue, "Cursor", Make<Text>(), Green, Grey);
        (p.Bildprefab, p.randomMin, p.randomMax, p.center, p.size) = (new GameObject("Bild"), 2, 3, new Vector3(5, 0, 0), new Vector3(2, 2, 0));
        return p;
    }

    static UpgradeManager Upgrade(Click click, float clickPower)
    {
        var u = Button<UpgradeManager>();
        (u.click, u.cost, u.clickPower, u.itemName, u.itemInfo, u.affordable, u.standard) = (click, 100, clickPower, "Power", Make<Text>(), Green, Grey);
        return u;
    }

    static (Color, float) Shown(Component button) => (button.GetComponent<Image>().color, button.GetComponentInChildren<Slider>().value);

    [Fact]
    public void ClickingTheBigCookieAddsPerClickAndSpawnsAnImageInItsBox()
    {
        var click = BigCookie(0);
        (click.center, click.size) = (new Vector3(10, 0, 0), new Vector3(2, 2, 0));
        click.Clicked();
        click.Clicked();
        Scene.RunFrame(0);
        Assert.Equal(("Cookies: 2", "1 cookie/click"), (click.KakCount.text, click.kpk.text));
        Assert.Equal(2, Spawned().Length);
        InBox(Spawned()[1], 10);
    }

    [Fact]
    public void TheCheatCookieAddsTenBillion()
    {
        var cheat = Make<Cooooookies>();
        cheat.click = BigCookie(5);
        cheat.Clicked();
        Assert.Equal(10000000005f, cheat.click.kaka);
    }

    [Fact]
    public void BuyingAProducerPaysCountsRaisesThePriceAndSpawnsAScaledCopy()
    {
        var click = BigCookie(40);
        var p = Producer(click, 1);
        Scene.RunFrame(0);
        p.PurchasedItem();
        Assert.Equal((25f, 1, 17f), (click.kaka, p.count, p.cost));
        p.PurchasedItem();
        p.PurchasedItem();
        Assert.Equal((8f, 2, 20f), (click.kaka, p.count, p.cost));
        Assert.InRange(p.Bildprefab.transform.localScale.y, 2, 3);
        Assert.Equal(p.Bildprefab.transform.localScale, Spawned()[1].transform.localScale);
        InBox(Spawned()[0], 5);
        Scene.RunFrame(0);
        Assert.Equal("  Cursor(2)\n  Cost: 20\n  +1 cookie/sec", p.itemInfo.text);
        Assert.Equal((Grey, 40f), Shown(p));
    }

    [Fact]
    public void BuyingAClickUpgradeRaisesPerClickAndThePrice()
    {
        var click = BigCookie(250);
        var u = Upgrade(click, 1);
        Scene.RunFrame(0);
        u.PurchasedUpgrade();
        Assert.Equal((150f, 115f, 2f), (click.kaka, u.cost, click.kakaperclick));
        u.PurchasedUpgrade();
        u.PurchasedUpgrade();
        Assert.Equal((35f, 132f, 3f), (click.kaka, u.cost, click.kakaperclick));
        Scene.RunFrame(0);
        Assert.Equal("  Power(2)\n  Cost: 132\n  +1  cookie/click", u.itemInfo.text);
    }

    [Fact]
    public void CookiesPerSecondArePaidAtStartAndThenEachSecond()
    {
        var click = BigCookie(0);
        var kps = Make<KakaPerSec>();
        (kps.click, kps.kpsDisplay, kps.items) = (click, Make<Text>(), new[] { Producer(click, 2), Producer(click, 1) });
        (kps.items[0].count, kps.items[1].count) = (3, 1);
        Scene.RunFrame(0.5f);
        Assert.Equal((7f, "7 cookies/sec"), (click.kaka, kps.kpsDisplay.text));
        Scene.RunFrame(0.25f);
        Assert.Equal(7f, click.kaka);
        Scene.RunFrame(0.25f);
        Assert.Equal(14f, click.kaka);
    }

    [Fact]
    public void ASpawnedImageIsDestroyedOnlyByItsCollider()
    {
        var floor = Make<Collider2D>();
        var image = Make<Destoy>();
        image.collider123 = floor.gameObject;
        image.gameObject.SendMessage("OnTriggerEnter2D", Make<Collider2D>());
        Assert.Contains(image.gameObject, Scene.Objects);
        image.gameObject.SendMessage("OnTriggerEnter2D", floor);
        Assert.DoesNotContain(image.gameObject, Scene.Objects);
    }

    [Fact]
    public void TheSpawnerSpawnsItsPrefabInItsBox()
    {
        var spawner = Make<RandomPosition>();
        (spawner.Bildprefab, spawner.center, spawner.size) = (new GameObject("Bild"), new Vector3(-3, 0, 0), new Vector3(2, 2, 2));
        spawner.SpawnBild();
        InBox(Spawned().Single(), -3);
    }

    [Fact]
    public void AffordableButtonsTakeTheirColourAndClearTheirSlider()
    {
        var click = BigCookie(50);
        var p = Producer(click, 1);
        var u = Upgrade(click, 1);
        Scene.RunFrame(0);
        Assert.Equal((Green, 0f), Shown(p));
        Assert.Equal((Grey, 50f), Shown(u));
        click.kaka = 100;
        Scene.RunFrame(0);
        Assert.Equal((Green, 0f), Shown(u));
    }

    [Fact]
    public void LabelsAreSingularOnlyForExactlyOne()
    {
        var click = BigCookie(0);
        click.kakaperclick = 2;
        var p = Producer(click, 5);
        var u = Upgrade(click, 2);
        var kps = Make<KakaPerSec>();
        (kps.click, kps.kpsDisplay, kps.items) = (click, Make<Text>(), new[] { Producer(click, 1) });
        kps.items[0].count = 1;
        Scene.RunFrame(0);
        Assert.Equal(("2 cookies/click", "1 cookie/sec"), (click.kpk.text, kps.kpsDisplay.text));
        Assert.EndsWith("+5 cookies/sec", p.itemInfo.text);
        Assert.EndsWith("+2  cookies/click", u.itemInfo.text);
    }
}
