// Jobs of a run in "main": steering, traffic, coins, score, crash, power-ups, seasons, helicopter and crash reward,
// then the rules they rest on.
using System;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Game;

public class RoadTests : GameTest
{
    /// <summary>
    /// Maps a short name such as ONE to the YOUR_..._ID string that PlayGamesPlatform records.
    /// </summary>
    static bool Unlocked(string achievement) =>
        PlayGamesPlatform.Instance.achievements.Contains("YOUR_ACHIEVEMENT_" + achievement + "_ID");

    [Fact]
    public void SteeringMovesTiltsRaisesDustOnceAndSkidsInWinter()
    {
        Drive();
        var sound = C<AudioSource>("Audio Sound Src");
        // A tap moves the car one step of about 1.2 to the left, tilts it past 5 degrees, raises
        // two dust systems and plays the steer clip once.
        Press("left-down");
        Assert.Equal(-1.2f, PlayerAt.x, 0.15f);
        Assert.True(O("Player").transform.rotation.eulerAngles.z > 5);
        Assert.Equal(2, Active<ParticleSystem>("Dust").Length);
        Assert.Single(sound.played, c => c.name == "steer");
        Press("left-up");
        // Releasing keeps the position; only the tilt eases back, to zero within half a second.
        Assert.Equal(-1.2f, PlayerAt.x, 0.15f);
        Wait(0.5f);
        Assert.Equal(0, O("Player").transform.rotation.eulerAngles.z, 0.5f);
        // Set directly, without waiting for the seasons; in winter the same kind of tap moves from
        // -1.2 to about 0.6, a step of 1.8 instead of 1.2.
        PlayerController.winter = true;
        Press("right-down");
        // The first press's two dust systems are still out, so the count goes from 2 to 4.
        Assert.Equal(4, Active<ParticleSystem>("Dust").Length);
        Assert.Equal(2, sound.played.Count(c => c.name == "steer"));
        Press("right-up");
        Assert.Equal(0.6f, PlayerAt.x, 0.15f);
    }

    [Fact]
    public void SteeringStopsAtTheRoadLimits()
    {
        Drive();
        Quiet();
        Press("left-down");
        Wait(1);
        // Held for a second, the car stops near -3.3 on the left but near 3.6 on the right, and
        // touching a limit does not end the run, as the speed stays 1.
        Assert.InRange(PlayerAt.x, -3.33f, -3.2f);
        Press("left-up", "right-down");
        Wait(2);
        Assert.InRange(PlayerAt.x, 3.5f, 3.63f);
        Assert.Equal(1, PlayerController.globalSpeed);
    }

    [Fact]
    public void TruckTriggerDropsFourLogsThatEndTheRun()
    {
        Drive();
        // Placed 4.5 ahead of the player; the touch only starts the truck's Car13activated
        // animation.
        var truck = Hit("Car13", 0, 4.5f);
        Assert.Equal("Car13activated", truck.GetComponent<Animator>().state);
        // Within 0.45 s the animation drops four logs tagged Wood, children of the truck, and they
        // end the run, yet no ONE achievement follows as it does for a car crash.
        Wait(0.45f);
        var logs = Active<BoxCollider2D>("Log");
        Assert.Equal(4, logs.Length);
        Assert.All(logs, l => Assert.Equal("Wood", l.tag));
        Assert.All(logs, l => Assert.Same(truck.transform, l.transform.parent));
        Assert.Equal(0, PlayerController.globalSpeed);
        Assert.False(Unlocked("ONE"));
    }

    [Fact]
    public void TrafficMovesAndGoesBackToThePool()
    {
        Drive();
        Quiet();
        // A spawner turned off in the middle of a wave spawns again once it is turned back on.
        O("SpawnerA").SetActive(true);
        // 2.1 s is long enough for the spawner to put out at least one car named from Car A.
        Wait(2.1f);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<AiCarController>(), c => c.gameObject.name.StartsWith("Car A"));
        Quiet();
        // Car A drives up the road and Car B down; placed 15 above the player, the up car is back
        // in the pool within 0.5 s.
        var up = Hit("Car A1", 2.4f, 15);
        var down = Hit("Car B1", -2.4f, 0);
        float y = down.transform.position.y;
        Wait(0.5f);
        // The down car falls 4 in 0.5 s, about 8 a second.
        Assert.Equal(y - 4, down.transform.position.y, 0.2f);
        Assert.False(up.activeSelf);
        Wait(5);
        Assert.False(down.activeSelf);
        var again = Hit("Car B1", -2.4f, 0);
        // Spawning again after the despawn hands back the same object from the pool.
        Assert.Same(down, again);
        // A car 6 below the player stays put once police have been on the road for 1.1 s.
        var stopped = Hit("Car A1", 2.4f, -6);
        Hit("Police 1");
        Wait(1.1f);
        y = stopped.transform.position.y;
        Wait(1);
        Assert.Equal(y, stopped.transform.position.y);
    }

    [Fact]
    public void CoinAddsTenAndItsFloatingTextRisesBackToThePool()
    {
        Drive();
        Quiet();
        int money = Money, run = MoneyController.runMoney;
        Hit("Coin");
        Assert.Equal(money + 10, Money);
        Assert.Equal((money + 10).ToString(), Text("Money"));
        Assert.Equal(run + 10, MoneyController.runMoney);
        // Several +10 coins texts may be out; the one nearest the player's height is the one this
        // coin just spawned.
        var floating = Active<FlotingsMover>("+10 coins").OrderBy(f => Math.Abs(f.transform.position.y - PlayerAt.y)).First();
        float y = floating.transform.position.y;
        Wait(1);
        // The text rises about 4 a second and is back in the pool within 7 s.
        Assert.Equal(y + 4, floating.transform.position.y, 0.2f);
        Wait(6);
        Assert.False(floating.gameObject.activeSelf);
        // Turned back on, the coin spawner puts out a coin within 2.1 s.
        O("Spawner").SetActive(true);
        Wait(2.1f);
        Assert.NotEmpty(Active<MoneyMagnettedController>("Coin"));
    }

    [Fact]
    public void ScoreCountsAndCrashSavesIt()
    {
        Drive();
        int score = Score;
        Wait(3);
        // The score rises by one each second while the run goes on: 3 in 3 s.
        Assert.Equal(score + 3, Score);
        Hit("Car B1");
        Wait(1.2f);
        Assert.Equal(Text("Score"), Text("Crash Score"));
        Assert.Equal(MoneyController.runMoney.ToString(), Text("Run Money"));
        // Prefs start empty, so this first score is both the last and the high score, and the New
        // High Score sign shows.
        Assert.Equal(Score, PlayerPrefs.GetInt("Last Score"));
        Assert.Equal(Score, PlayerPrefs.GetInt("High Score"));
        Assert.True(O("New High Score").activeSelf);
    }

    [Fact]
    public void AchievementsAtOneHundredFiveHundredAndAThousandPointsAndOnlyAHigherScoreIsNew()
    {
        Drive();
        // Each pair gives how many PlusTen calls to make and which achievements should then
        // unlock; 9 calls give 90 plus a few seconds' points, under 100, so none unlock.
        foreach (var (tens, unlocked) in new[] { (9, ""), (10, "THREE"), (100, "THREE EIGHT NINE"), (50, "THREE EIGHT") })
        {
            if (tens != 9)
            {
                // Later rounds restart from the crash screen and push the detonator again.
                Press("restart", "play", "push");
                Wait(7.4f);
            }
            PlayGamesPlatform.Instance.achievements.Clear();
            // With 10 calls the run passes 100 (THREE), with 100 it passes 1000 (THREE, EIGHT,
            // NINE), and with 50 it lands between 500 and 999 (THREE, EIGHT).
            for (int i = 0; i < tens; i++) C<GameScore>("Game Manager").PlusTen();
            Hit("Car B1");
            Wait(1.2f);
            Assert.Equal(unlocked, string.Join(" ", new[] { "THREE", "EIGHT", "NINE" }.Where(Unlocked)));
        }
        // The last round's 500-odd points are saved as the last score, while the third round's
        // 1000-odd stays the high score, so the sign stays off.
        Assert.InRange(PlayerPrefs.GetInt("Last Score"), 500, 999);
        Assert.InRange(PlayerPrefs.GetInt("High Score"), 1000, 1099);
        Assert.False(O("New High Score").activeSelf);
    }

    [Fact]
    public void CrashStopsTheRoadAndShowsTheCrashCanvas()
    {
        Drive();
        Hit("Car B1");
        // At once: road stopped, crashed sprite, spawners and power-ups off and ONE unlocked; by
        // 0.5 s four explosions and a still background; the crash canvas shows between 0.5 and 0.8
        // s.
        Assert.Equal(0, PlayerController.globalSpeed);
        Assert.Equal("crashed", C<SpriteRenderer>("PlayerSprite").sprite.name);
        foreach (var off in new[] { "SpawnerA", "SpawnerB", "Spawner", "Shield", "Nitro" })
            Assert.False(O(off).activeSelf, off);
        Assert.True(Unlocked("ONE"));
        Wait(0.5f);
        Assert.Equal(4, Active<ParticleSystem>("Explosion").Length);
        Assert.Equal(0, C<BackgroundController>("Background").speed);
        Assert.False(O("Crash Canvas").activeSelf);
        Wait(0.3f);
        Assert.True(O("Crash Canvas").activeSelf);
        Assert.False(O("Main Canvas").activeSelf);
        Assert.False(Host.Press("left-down"));
    }

    [Fact]
    public void PoliceRocketWoodAndBridgeEndTheRunToo()
    {
        // Police gives FIVE and the bridge FOUR; null means no achievement is checked for that
        // obstacle.
        foreach (var (obstacle, achievement) in new[] { ("Police 1", "FIVE"), ("Rocket", null), ("Log", null), ("Bridge", "FOUR") })
        {
            // Each obstacle gets a fresh start through Drive.
            Drive();
            Hit(obstacle);
            Assert.Equal(0, PlayerController.globalSpeed);
            Assert.True(achievement == null || Unlocked(achievement), obstacle);
        }
    }

    [Fact]
    public void ShieldTurnsTrafficIntoPointsForTwelveSeconds()
    {
        Drive();
        Hit("PowerUp1");
        Assert.True(PlayerController.globalPowerUpOne);
        Assert.Equal("pueffect", C<Animator>("Shield").state);
        Assert.True(Unlocked("SIX"));
        int score = Score;
        // Under a shield the car is blown up and taken off the road: one explosion, the speed
        // stays 1 and a +10 points text shows.
        var car = Hit("Car B1");
        Assert.False(car.activeSelf);
        Assert.Single(Active<ParticleSystem>("Explosion"));
        Assert.Equal(1, PlayerController.globalSpeed);
        Assert.Single(Active<FlotingsMover>("+10 points"));
        Wait(1);
        // 10 for the car plus one or two seconds' ticks.
        Assert.InRange(Score - score, 11, 12);
        Wait(11);
        Assert.False(PlayerController.globalPowerUpOne);
        Assert.False(O("Shield").activeSelf);
        // A second shield picked up while one is on lasts its own twelve seconds.
        Quiet();
        Hit("PowerUp1");
        Wait(6);
        Hit("PowerUp1");
        // The second shield comes at 6 s; at 13 s, past the first one's 12, it is still on, and by
        // 18.1 s, 12.1 after it came, it is off.
        Wait(7);
        Assert.True(PlayerController.globalPowerUpOne);
        Wait(5.1f);
        Assert.False(PlayerController.globalPowerUpOne);
    }

    [Fact]
    public void ShieldStillLosesToRocketsAndWoodButWinsOverPolice()
    {
        foreach (var obstacle in new[] { "Rocket", "Log" })
        {
            Drive();
            Hit("PowerUp1");
            Hit(obstacle);
            Assert.Equal(0, PlayerController.globalSpeed);
        }
        Drive();
        Hit("PowerUp1");
        Hit("Police 1");
        // Under the shield the police car is beaten: the road keeps speed 1, SEVEN unlocks and
        // FIVE, the police crash achievement, does not.
        Assert.Equal(1, PlayerController.globalSpeed);
        Assert.True(Unlocked("SEVEN"));
        Assert.False(Unlocked("FIVE"));
    }

    [Fact]
    public void NitroDoublesTheRoadForEightSeconds()
    {
        Drive();
        var flame = C<ParticleSystem>("Nitro");
        Hit("PowerUp2");
        // Nitro doubles the global speed and sets the flame to 32, the steering from 6 to 8, the
        // background from 12 to 22 and a Car A's speed to 6.
        Assert.Equal(2, PlayerController.globalSpeed);
        Assert.Equal(32, flame.emission.rate);
        Assert.Equal(8, C<PlayerController>("Player").steeringSpeed);
        var car = Hit("Car A1", 2.4f, 0);
        Assert.Equal(22, C<BackgroundController>("Background").speed);
        Assert.Equal(6, car.GetComponent<AiCarController>().speed);
        Wait(6);
        // At 6 s the flame has dropped to 8, and at 8 s everything is back: speed 1, no flame,
        // steering 6, background 12.
        Assert.Equal(8, flame.emission.rate);
        Wait(2);
        Assert.Equal(1, PlayerController.globalSpeed);
        Assert.Equal(0, flame.emission.rate);
        Assert.Equal(6, C<PlayerController>("Player").steeringSpeed);
        Assert.Equal(12, C<BackgroundController>("Background").speed);
        // A second nitro picked up during the first boosts for its own eight seconds.
        Quiet();
        Hit("PowerUp2");
        Wait(5);
        Hit("PowerUp2");
        // The second nitro, taken at 5 s, still boosts at 9 s, after the first one's eight seconds
        // would have ended.
        Wait(4);
        Assert.Equal(2, PlayerController.globalSpeed);
        Assert.Equal(32, flame.emission.rate);
    }

    [Fact]
    public void NitroAfterACrashKeepsTheRoadStopped()
    {
        Drive();
        Hit("Car B1");
        Hit("PowerUp2");
        // After a crash nitro leaves the speed at 0, both at once and after its 8 s, and its flame
        // object stays off.
        Assert.Equal(0, PlayerController.globalSpeed);
        Wait(8.1f);
        Assert.Equal(0, PlayerController.globalSpeed);
        Assert.False(O("Nitro").activeSelf);
    }

    [Fact]
    public void MagnetDrawsCoinsForTwelveSeconds()
    {
        Drive();
        Quiet();
        int money = Money;
        Hit("PowerUp3");
        Assert.True(O("Magnet").activeSelf);
        // A coin 2.4 to the side and 4 ahead is drawn in within a second under the magnet.
        Hit("Coin", 2.4f, 4);
        Wait(1);
        Assert.Equal(money + 10, Money);
        Wait(11);
        Assert.False(PlayerController.globalPowerUpThree);
        Assert.False(O("Magnet").activeSelf);
        // With the magnet gone, the same coin placement pays nothing.
        Hit("Coin", 2.4f, 4);
        Wait(1);
        Assert.Equal(money + 10, Money);
        Hit("PowerUp3");
        Wait(6);
        // The second magnet comes at 6 s; at 13 s, past the first one's 12, the magnet still
        // shows.
        Hit("PowerUp3");
        Wait(7);
        Assert.True(O("Magnet").activeSelf);
    }

    [Fact]
    public void SeasonsFollowTheCycleFromTheDetonator()
    {
        Drive();
        // With the player's collider off, no traffic can end the run over the minutes that the
        // cycle takes.
        C<BoxCollider2D>("Player").enabled = false;
        var road = C<BackgroundController>("Background");
        // Names the textures of the three road renderers, joined by slashes.
        string Road() => string.Join("/", new[] { road._rend1, road._rend2, road._rend3 }.Select(r => r.material.mainTexture.name));
        // The cycle starts at the background switch, 0.5 s after the push; Drive ends 7.6 s after it.
        Wait(44.8f - 7.1f);
        // In each wait the first number is the time on the cycle clock to reach and the second the
        // time already reached: sand still at 44.8 s, green by 50.3, yellow by 115.3.
        Assert.Equal("sand/sand/sand", Road());
        Wait(5.5f);
        Assert.Equal("green/green/green", Road());
        Wait(115.3f - 50.3f);
        Assert.Equal("yellow/yellow/yellow", Road());
        Wait(177.2f - 115.3f);
        // By 177.2 s TEN unlocks and snow falls; the road is white by 180.4, winter steering
        // starts by 225.2, deep white by 227.4, and by 265.4 the cycle is back to sand with winter
        // and snow off.
        Assert.True(Unlocked("TEN"));
        Assert.True(O("Snow").activeSelf);
        Wait(180.4f - 177.2f);
        Assert.Equal("white/white/white", Road());
        Wait(225.2f - 180.4f);
        Assert.True(PlayerController.winter);
        Wait(227.4f - 225.2f);
        Assert.Equal("deep white/deep white/deep white", Road());
        Wait(265.4f - 227.4f);
        Assert.False(PlayerController.winter);
        Assert.False(O("Snow").activeSelf);
        Assert.Equal("sand/sand/sand", Road());
    }

    [Fact]
    public void HelicopterComesEverySixtyToSeventyNineSecondsWithMoreRockets()
    {
        Drive();
        C<BoxCollider2D>("Player").enabled = false;
        var heli = O("Heli");
        foreach (var rockets in new[] { 2, 3, 4 })
        {
            // Cleared on each visit so that TWO below counts only this helicopter's arrival.
            PlayGamesPlatform.Instance.achievements.Clear();
            float waited = 0;
            // Counts in 0.1 s steps until the helicopter shows.
            for (; !heli.activeSelf; waited += 0.1f) Wait(0.1f);
            // The first wait counts from the end of Drive, 5.2 s after the helicopter was activated.
            Assert.InRange(waited, rockets == 2 ? 54.5f : 59.5f, rockets == 2 ? 74.5f : 79.5f);
            // TWO unlocks within 4.1 s of arrival; rockets then come one per 2 s, so on the third
            // visit 4.1 + 6 s gives 4 rockets, then the exit animation 2 s later and the
            // helicopter gone 2 s after that.
            Wait(4.1f);
            Assert.True(Unlocked("TWO"));
            Wait(2 * (rockets - 1));
            Assert.Equal(rockets, Active<AiCarController>("Rocket").Length);
            Wait(2);
            Assert.Equal("heliexit", C<Animator>("Heli").state);
            Wait(2);
            Assert.False(heli.activeSelf);
        }
    }

    [Fact]
    public void RewardedAdDoublesTheRunMoney()
    {
        Drive();
        Quiet();
        Hit("Coin");
        int run = MoneyController.runMoney;
        // The reward pays the run's money even when pressed before the first score tick after the crash.
        for (int score = Score; Score == score;) Wait(1 / 60f);
        Hit("Car B1");
        // 0.8 s after the crash the reward button can already be pressed.
        Wait(0.8f);
        Press("reward");
        // The saved total and the run money both end at twice the run's money and the button
        // hides, while the Run Money text catches up within 2.2 s.
        Assert.Equal(2 * run, Money);
        Assert.Equal(2 * run, MoneyController.runMoney);
        Assert.False(O("Reward").activeSelf);
        Wait(2.2f);
        Assert.Equal((2 * run).ToString(), Text("Run Money"));
    }

    [Fact]
    public void NoAdReadyShowsTheAlertAndASkippedAdPaysNothing()
    {
        Drive();
        Quiet();
        Hit("Car B1");
        Wait(1.2f);
        int money = Money;
        Advertisement.ready = false;
        // With no ad ready, the No Ad Alert shows for under a second.
        Press("reward");
        Assert.True(O("No Ad Alert").activeSelf);
        Wait(1);
        Assert.False(O("No Ad Alert").activeSelf);
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Skipped;
        Press("reward");
        // A skipped ad logs skipped, pays nothing and leaves the reward button on offer.
        Assert.True(Logged("skipped"));
        Assert.Equal(money, Money);
        Assert.True(O("Reward").activeSelf);
    }
}
