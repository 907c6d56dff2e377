/*
 * Drives the shop scene through its public actions and checks the saved preferences, the shared
 * ship table and the visible widgets. Every test starts from the Shop helper, which stores a
 * score, opens the scene and runs a frame before any call. Purchases read and write the "Score"
 * preference, so the expected balances are traced through each test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : SceneTest
{
    /// <summary>
    /// The score is stored before the scene opens, so the shop reads it as its opening balance; one
    /// frame then runs before the shop is returned.
    /// </summary>
    static TrainSelect Shop(int score)
    {
        PlayerPrefs.SetInt("Score", score);
        TrainSelect shop = Scenes.ShopScene();
        Engine.Frame();
        return shop;
    }

    [Fact]
    public void OpeningLoadsTheShipsAndShowsShipZero()
    {
        // The shop is expected to ignore this saved key on opening: it asserts ship zero's
        // starting sliders as 4, 2, 1, 1, 1.
        PlayerPrefs.SetFloat("Svalue051", 1);
        TrainSelect shop = Shop(1234);

        Assert.Equal("Pride", Global.ships[6].name);
        Assert.Equal(1, PlayerPrefs.GetInt("firstload"));
        Assert.Equal(3, PlayerPrefs.GetFloat("Svalue11"));
        Assert.Equal("1234", shop.Score.text);
        Assert.True(shop.trains[0].activeSelf);
        Assert.True(shop.Play.activeSelf);
        Assert.False(shop.Buy.activeSelf);
        // These starting slider values are the baseline that later upgrade and maximum tests count
        // up from.
        Assert.Equal(new float[] { 4, 2, 1, 1, 1 }, System.Array.ConvertAll(shop.sliders, s => s.value));
        Assert.Equal("1000", shop.money[0].text);
        Assert.True(shop.buybutton[0].activeSelf);
        Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(shop.colors, c => c.activeSelf));
        Assert.False(shop.colorstobuy[1].activeSelf);

        // First-run stats are saved once: upgrades bought later are kept.
        PlayerPrefs.SetFloat("Svalue11", 5);
        Shop(0);
        Assert.Equal(5, PlayerPrefs.GetFloat("Svalue11"));
    }

    [Fact]
    public void NextAndPrevShowTheShipAndBuyOrPlay()
    {
        TrainSelect shop = Shop(0);

        // Ship one is not owned, so the shop shows its 5000 price and Buy, and hides Play and
        // upgrade buttons.
        shop.Next();

        Assert.Equal(1, Global.TrainSelect);
        Assert.Equal("Phoenix", shop.nameTrain.text);
        Assert.Equal("5000", shop.spent.text);
        Assert.Equal(3, shop.Speed.value);
        Assert.True(shop.Buy.activeSelf);
        Assert.False(shop.Play.activeSelf);
        Assert.False(shop.buybutton[0].activeSelf);
        Assert.Equal(new[] { false, true, true }, System.Array.ConvertAll(shop.colorstobuy, c => c.activeSelf));

        // Back at ship zero, the previous button is hidden because there is no lower ship.
        shop.Prev();

        Assert.Equal(0, Global.TrainSelect);
        Assert.Equal("Alpha", shop.nameTrain.text);
        Assert.True(shop.Play.activeSelf);
        Assert.False(shop.buttonPrev.activeSelf);
    }

    [Fact]
    public void BuyShipTakesThePriceOnlyWhenTheScoreIsEnough()
    {
        TrainSelect shop = Shop(4000);
        shop.Next();

        // 4000 is below the 5000 price, so nothing changes and Buy stays shown.
        shop.BuyShip();
        Assert.Equal(4000, PlayerPrefs.GetInt("Score"));
        Assert.True(shop.Buy.activeSelf);

        // With 6000 the purchase goes through: 6000 - 5000 leaves 1000, and "store1" is saved as
        // 1.
        PlayerPrefs.SetInt("Score", 6000);
        shop.BuyShip();
        Assert.Equal(1000, PlayerPrefs.GetInt("Score"));
        Assert.Equal("1000", shop.Score.text);
        Assert.Equal(1, PlayerPrefs.GetInt("store1"));
        Assert.True(shop.Play.activeSelf);
        Assert.False(shop.Buy.activeSelf);
    }

    [Fact]
    public void BoughtColourIsShownAndSelectedOntoTheBody()
    {
        TrainSelect shop = Shop(300);

        // Selecting colour 1 before buying it is expected to do nothing; the second select, after
        // the purchase, paints the body.
        shop.selectColor(1);
        shop.buyColor(1);
        shop.buyColor(2);
        shop.selectColor(1);

        // 300 falls to 50 while colour 2 is still listed for sale, so only colour 1 was paid for.
        Assert.Equal(50, PlayerPrefs.GetInt("Score"));
        Assert.True(shop.colors[1].activeSelf);
        Assert.False(shop.colorstobuy[1].activeSelf);
        Assert.True(shop.colorstobuy[2].activeSelf);
        Assert.Equal(shop.colorbutton[1], shop.colors[1].GetComponentsInChildren<Image>()[1].color);
        Assert.Equal("Paint0-1", GameObject.FindGameObjectWithTag("color").GetComponent<MeshRenderer>().material.name);
        Assert.Equal(1, Global.ships[0].selectedcolor);
    }

    [Fact]
    public void ColourOnAnUnownedShipIsRefused()
    {
        TrainSelect shop = Shop(1000);
        shop.Next();

        // Ship one is not owned, so the colour is refused and the 1000 score is untouched.
        shop.buyColor(1);

        Assert.Equal(1000, PlayerPrefs.GetInt("Score"));
        Assert.False(shop.colors[1].activeSelf);
    }

    [Fact]
    public void UpgradeRaisesTheStatAtItsLevelPrice()
    {
        TrainSelect shop = Shop(1000);

        // Together the two upgrades cost 250, leaving 750; stat 2 goes from 1 to 2 and its next
        // price shows as 500.
        shop.buyUP(2);
        shop.buyUP(0);

        Assert.Equal(750, PlayerPrefs.GetInt("Score"));
        Assert.Equal(2, shop.Agility.value);
        Assert.Equal(2, PlayerPrefs.GetFloat("Svalue02"));
        Assert.Equal("500", shop.money[2].text);
        Assert.Equal(4, shop.Health.value);
    }

    [Fact]
    public void UpgradeButtonHidesAtTheSlidersMaximum()
    {
        TrainSelect shop = Shop(5000);
        // Start is called again so the shop reloads the stat from this saved 9.
        PlayerPrefs.SetFloat("Svalue02", 9);
        shop.Start();

        // One more level reaches the maximum of 10, which hides this stat's button and text but no
        // others.
        shop.buyUP(2);

        Assert.Equal(10, shop.Agility.value);
        Assert.False(shop.buybutton[2].activeSelf);
        Assert.False(shop.buytext[2].activeSelf);
        Assert.True(shop.buybutton[1].activeSelf);
    }

    [Fact]
    public void SaveLocalDataCopiesTheSavedValuesIntoTheShips()
    {
        TrainSelect shop = Shop(0);
        PlayerPrefs.SetFloat("Svalue43", 7);
        PlayerPrefs.SetFloat("Svalue44", 3);
        // These keys are written straight into preferences, bypassing the shop, so only
        // SaveLocalData can carry them into the ships.
        PlayerPrefs.SetFloat("Svalue152", 1);

        shop.SaveLocalData();

        // The asserts tie "Svalue43" to ship four's boom, "Svalue44" to its range, and "Svalue152"
        // to the third entry of ship one's idcolor.
        Assert.Equal(7, Global.ships[4].boom);
        Assert.Equal(3, Global.ships[4].range);
        Assert.Equal(new[] { 1, 0, 1 }, Global.ships[1].idcolor);
        Assert.Equal(1, Global.ships[0].boom);
        Assert.Equal(new[] { 1, 0, 0 }, Global.ships[0].idcolor);
    }
}
