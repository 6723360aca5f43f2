// Jobs of the scene "shop": buying, taking, reward, reset and the way back, then the shop's rules.
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>
/// Drives the shop scene through the GameTest helpers: each test starts it with seeded PlayerPrefs
/// values, presses buttons by id, advances time with Wait, then checks money, owned-car flags, the
/// selected car and which objects are active. Host.Press returns whether a press was accepted, so
/// refused buys and takes can be asserted false.
/// </summary>
public class ShopTests : GameTest
{
    [Fact]
    public void BuyTakeRewardAndGoBackWithTheNewCar()
    {
        Start("shop", ("Money", 6000), ("Volume", 1));
        Assert.Equal(0, C<AudioSource>("UI Sound").volume);
        Assert.True(O("Car 0").activeSelf);
        Assert.False(O("Take 0").activeSelf);
        Press("buy-2");
        Assert.Equal(1000, Money);
        Assert.Equal(1, PlayerPrefs.GetInt("Car 2"));
        Assert.True(O("Take 2").activeSelf);
        Assert.False(O("Buy 2").activeSelf);
        // Displayed money counts down from 6000 to 1000, so at 0.8 s it is between 3000 and 4000
        // and by 1.9 s it shows 1000.
        Wait(0.8f);
        Assert.InRange(int.Parse(Text("Money")), 3000, 4000);
        Wait(1.1f);
        Assert.Equal("1000", Text("Money"));
        Press("take-2");
        Assert.Equal(2, PlayerPrefs.GetInt("Car Type"));
        Assert.True(O("Car 2").activeSelf);
        Assert.False(O("Car 0").activeSelf);
        Assert.True(O("Take 0").activeSelf);
        Press("reward");
        Assert.Equal(1200, Money);
        Assert.True(O("Reward Effect").activeSelf);
        Press("ok");
        Assert.False(O("Reward Effect").activeSelf);
        // The four presses so far (buy, take, reward, ok) give four played clips.
        Assert.Equal(4, C<AudioSource>("UI Sound").played.Count);
        Press("back");
        Assert.Equal("main", SceneName);
        Assert.Equal("car2", C<UnityEngine.UI.Image>("Car Icon").sprite.name);
    }

    [Fact]
    public void EachCarIsClickableFromItsPrice()
    {
        // These are the prices of cars 1 to 7. For each car, one unit less must refuse the buy and
        // the exact price must accept it.
        int[] prices = { 2000, 5000, 8000, 12000, 13000, 14000, 14000 };
        for (int car = 1; car <= 7; car++)
            foreach (var money in new[] { prices[car - 1] - 1, prices[car - 1] })
            {
                Start("shop", ("Money", money));
                Assert.Equal(money == prices[car - 1], Host.Press("buy-" + car));
            }
        // The last run bought car 7 with exactly 14000, leaving 0.
        Assert.Equal(0, Money);
        Assert.Equal(1, PlayerPrefs.GetInt("Car 7"));
    }

    [Fact]
    public void ResetLeavesNothingOwnedButCarZeroComesBackOnEntry()
    {
        Start("shop", ("Money", 9000), ("Car 3", 1), ("Car Type", 3));
        Assert.True(O("Car 3").activeSelf);
        Press("reset");
        Assert.Equal(55000, Money);
        Wait(2.1f);
        Assert.Equal("55000", Text("Money"));
        Assert.Equal(0, PlayerPrefs.GetInt("Car Type"));
        // Every flag from Car 0 to Car 8 is cleared, car 0 included, though its model stays shown.
        Assert.All(Enumerable.Range(0, 9), i => Assert.Equal(0, PlayerPrefs.GetInt("Car " + i)));
        Assert.True(O("Buy 3").activeSelf);
        Assert.True(O("Car 0").activeSelf);
        Press("back", "shop");
        Assert.Equal(1, PlayerPrefs.GetInt("Car 0"));
    }

    [Fact]
    public void OnlyAPurchaseGivesTheGoldCarAndEndsTheSessionAds()
    {
        Start("shop");
        Assert.True(O("Buy Gold").activeSelf);
        Assert.False(Host.Press("take-8"));
        C<ShopController>("Shop Canvas").BuyPremium();
        Press("take-8");
        Assert.Equal(8, PlayerPrefs.GetInt("Car Type"));
        Assert.True(O("Gold Car").activeSelf);
        Assert.False(O("Buy Gold").activeSelf);
        // Going back to play raises SessionID from 7 to 8.
        PlayerPrefs.SetInt("SessionID", 7);
        Press("back", "play");
        Assert.Equal(8, PlayerPrefs.GetInt("SessionID"));
        Assert.Equal("car8", C<SpriteRenderer>("PlayerSprite").sprite.name);
    }
}
