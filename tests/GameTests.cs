/*
 * Lays the game out fresh for each test and drives it the way the example host does, through
 * button methods, messages and simulated frames. Each test then checks cookies, prices, labels,
 * button colours or spawned images. The scene and its clock are static, so tests run one at a
 * time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene laid out as the example host lays out the game.
public class GameTests
{
    readonly Game game;
    readonly Click click;

    public GameTests()
    {
        // The scene list is static and shared, so it is emptied before each new layout.
        Scene.Objects.Clear();
        game = new Game();
        click = game.click;
    }

    /// <summary>
    /// Only x is checked, against the box's centre plus or minus half its width.
    /// </summary>
    static void InBox(GameObject o, Vector3 center, Vector3 size) =>
        Assert.InRange(o.transform.position.x, center.x - size.x / 2, center.x + size.x / 2);

    static (Color, float) Shown(Component button) => (button.GetComponent<Image>().color, button.GetComponentInChildren<Slider>().value);

    [Fact]
    public void ClickingTheBigCookieAddsPerClickAndSpawnsAnImageInItsBox()
    {
        click.Clicked();
        click.Clicked();
        // The frame lets the labels catch up. Two clicks at one cookie each give 2.
        Scene.RunFrame(0);
        Assert.Equal(("Cookies: 2", "1 cookie/click"), (click.KakCount.text, click.kpk.text));
        Assert.Equal(2, Game.Spawned().Length);
        InBox(Game.Spawned()[1], click.center, click.size);
    }

    [Fact]
    public void TheCheatCookieAddsTenBillion()
    {
        game.cheat.Clicked();
        Assert.Equal(10000000000f, click.kaka);
    }

    [Fact]
    public void BuyingAProducerPaysCountsRaisesThePriceAndSpawnsAScaledCopy()
    {
        var p = game.producers[0];
        click.kaka = 40;
        Scene.RunFrame(0);
        p.PurchasedItem();
        Assert.Equal((25f, 1, 17f), (click.kaka, p.count, p.cost));
        // After the first buy, 40 − 15 leaves 25 and the price is 17. Then 25 − 17 leaves 8, below
        // the new price of 20, so the third buy changes nothing.
        p.PurchasedItem();
        p.PurchasedItem();
        Assert.Equal((8f, 2, 20f), (click.kaka, p.count, p.cost));
        Assert.InRange(p.Bildprefab.transform.localScale.y, p.randomMin, p.randomMax);
        Assert.Equal(p.Bildprefab.transform.localScale, Game.Spawned()[1].transform.localScale);
        InBox(Game.Spawned()[0], p.center, p.size);
        Scene.RunFrame(0);
        Assert.Equal("  Cursor(2)\n  Cost: 20\n  +1 cookie/sec", p.itemInfo.text);
        // The slider shows cookies as a percentage of the price, so 8 of 20 gives 40.
        Assert.Equal((Game.Standard, 40f), Shown(p));
    }

    [Fact]
    public void BuyingAClickUpgradeRaisesPerClickAndThePrice()
    {
        var u = game.upgrade;
        click.kaka = 250;
        Scene.RunFrame(0);
        u.PurchasedUpgrade();
        Assert.Equal((150f, 115f, 2f), (click.kaka, u.cost, click.kakaperclick));
        // 250 − 100 leaves 150 and the price becomes 115. Then 150 − 115 leaves 35, below 132, so
        // only two upgrades go through.
        u.PurchasedUpgrade();
        u.PurchasedUpgrade();
        Assert.Equal((35f, 132f, 3f), (click.kaka, u.cost, click.kakaperclick));
        Scene.RunFrame(0);
        Assert.Equal("  Click power(2)\n  Cost: 132\n  +1  cookie/click", u.itemInfo.text);
    }

    [Fact]
    public void CookiesPerSecondArePaidAtStartAndThenEachSecond()
    {
        (game.producers[0].count, game.producers[1].count) = (3, 1);
        // 3 cursors at 1 plus 1 grandma at 5 make 8 a second. This is paid in this first frame and
        // again only when the clock reaches one second, after 0.5 + 0.25 + 0.25.
        Scene.RunFrame(0.5f);
        Assert.Equal((8f, "8 cookies/sec"), (click.kaka, game.kps.kpsDisplay.text));
        Scene.RunFrame(0.25f);
        Assert.Equal(8f, click.kaka);
        Scene.RunFrame(0.25f);
        Assert.Equal(16f, click.kaka);
    }

    [Fact]
    public void ASpawnedImageIsDestroyedOnlyByTheFloor()
    {
        click.Clicked();
        var image = Game.Spawned().Single();
        // A collider on any object but the floor leaves the image in place.
        image.SendMessage("OnTriggerEnter2D", new GameObject("Wall").AddComponent<Collider2D>());
        Assert.Contains(image, Scene.Objects);
        image.SendMessage("OnTriggerEnter2D", game.floor);
        Assert.DoesNotContain(image, Scene.Objects);
    }

    [Fact]
    public void TheSpawnerSpawnsItsPrefabInItsBox()
    {
        game.spawner.SpawnBild();
        InBox(Game.Spawned().Single(), game.spawner.center, game.spawner.size);
    }

    [Fact]
    public void AffordableButtonsTakeTheirColourAndClearTheirSlider()
    {
        click.kaka = 50;
        Scene.RunFrame(0);
        // 50 cookies cover the cursor's 15 but are only half the upgrade's 100, so the upgrade's
        // slider reads 50.
        Assert.Equal((Game.Affordable, 0f), Shown(game.producers[0]));
        Assert.Equal((Game.Standard, 50f), Shown(game.upgrade));
        click.kaka = 100;
        Scene.RunFrame(0);
        Assert.Equal((Game.Affordable, 0f), Shown(game.upgrade));
    }

    [Fact]
    public void LabelsAreSingularOnlyForExactlyOne()
    {
        (click.kakaperclick, game.upgrade.clickPower, game.producers[0].count) = (2, 2, 1);
        Scene.RunFrame(0);
        Assert.Equal(("2 cookies/click", "1 cookie/sec"), (click.kpk.text, game.kps.kpsDisplay.text));
        Assert.EndsWith("+5 cookies/sec", game.producers[1].itemInfo.text);
        Assert.EndsWith("+2  cookies/click", game.upgrade.itemInfo.text);
    }
}
