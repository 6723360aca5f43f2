// Jobs of the scenes "loading", "about" and of the start screen: splash, sign-in, start, detonator, session ads,
// leaderboard and achievements, sound and the ways to the other scenes.
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;
using static Game;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashSetsSixtyFramesNoAntiAliasingAndLoadsMainAfterThreeSeconds()
    {
        // Values other than the ones the splash sets, so the checks below show that the splash
        // changed them.
        Application.targetFrameRate = -1;
        QualitySettings.antiAliasing = 2;
        Start("loading");
        Assert.Equal("loading", SceneName);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(0, QualitySettings.antiAliasing);
        // The scene change falls between 2.9 s and 3.1 s after start, which brackets the
        // three-second wait.
        Wait(2.9f);
        Assert.Equal("loading", SceneName);
        Wait(0.2f);
        Assert.Equal("main", SceneName);
    }

    [Fact]
    public void SignInAtStartLogsTheUserOrCantConnect()
    {
        Start();
        Assert.True(Logged("Authentication successful"));
        Assert.True(Logged("Username: Player"));
        Assert.False(Logged("Cant connect"));
        // The flag is read only when LocalUser.Authenticate runs, so reloading main makes the
        // start screen sign in again and take the failing path.
        PlayGamesPlatform.signInWorks = false;
        SceneManager.LoadScene("main");
        Wait(0.1f);
        Assert.True(Logged("Cant connect"));
    }

    [Fact]
    public void StartScreenShowsTheCarThenPlayStartsTheIntro()
    {
        // A saved car type of 3 picks the sprite named car3 for the start screen's icon and, after
        // play, for the player.
        Start("main", ("Car Type", 3));
        Assert.True(O("Start Canvas").activeSelf);
        foreach (var hidden in new[] { "Intro Canvas", "Main Canvas", "Crash Canvas", "Nice", "Player", "Incas Car", "SpawnerA" })
            Assert.False(O(hidden).activeSelf, hidden);
        Assert.Equal("car3", C<UnityEngine.UI.Image>("Car Icon").sprite.name);
        Assert.Equal("cameranorm", C<Animator>("Main Camera").state);
        Press("play");
        // Start clears the prefs, so the first play counts the session from 0 to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("SessionID"));
        foreach (var shown in new[] { "SpawnerA", "Player", "Incas Car", "Intro Canvas" })
            Assert.True(O(shown).activeSelf, shown);
        Assert.False(O("Start Canvas").activeSelf);
        Assert.Equal("car3", C<SpriteRenderer>("PlayerSprite").sprite.name);
    }

    [Fact]
    public void DetonatorStartsTheRoadInSevenPointFourSeconds()
    {
        Start();
        Press("play", "push");
        Assert.Equal("camerashake", C<Animator>("Main Camera").state);
        Assert.Single(Active<ParticleSystem>("Explosion"));
        // The test expects Host.Press to refuse a second push, so the detonator takes one push
        // only.
        Assert.False(Host.Press("push"));
        // Timeline from the push: the detonator is off by 0.4 s, Nice shows and 30 coins are saved
        // by 1.4 s, the road's objects are on by 2.0 s, and the intro car and guides are gone by
        // 7.4 s.
        Wait(0.4f);
        Assert.Equal("detonatoroff", C<Animator>("Detonator").state);
        Wait(1.0f);
        Assert.True(O("Nice").activeSelf);
        Assert.False(O("Intro Canvas").activeSelf);
        Assert.Equal(30, Money);
        Wait(0.6f);
        foreach (var on in new[] { "Main Canvas", "Game Manager", "Spawner", "SpawnerB" })
            Assert.True(O(on).activeSelf, on);
        Assert.True(O("Incas Car").activeSelf);
        Wait(5.4f);
        foreach (var off in new[] { "Incas Car", "Left Guide", "Right Guide", "Nice" })
            Assert.False(O(off).activeSelf, off);
    }

    [Fact]
    public void EighthPlayShowsAnAdAndCountsAgain()
    {
        // A count of 7 makes this the eighth play: an ad shows and the count restarts at 0.
        Start("main", ("SessionID", 7));
        Press("play");
        Assert.True(Logged("[Ads] an ad showed"));
        Assert.Equal(0, PlayerPrefs.GetInt("SessionID"));
    }

    [Fact]
    public void NoAdReadyShowsNoSessionAdAndTriesAgainNextTime()
    {
        Start("main", ("SessionID", 7));
        // With no ad ready the count still goes up, to 8, so no ad is logged and the count stays
        // past 7.
        Advertisement.ready = false;
        Press("play");
        Assert.Equal(8, PlayerPrefs.GetInt("SessionID"));
        Assert.False(Logged("[Ads]"));
    }

    [Fact]
    public void LeaderboardReportsTheHighScoreAndAchievementsShow()
    {
        Start("main", ("High Score", 42));
        Press("leaderboard");
        // The score is reported under the YOUR_LEADERBOARD_ID board, where PlayGamesPlatform keeps
        // the highest score, here the saved 42.
        Assert.Equal(42, PlayGamesPlatform.Instance.scores["YOUR_LEADERBOARD_ID"]);
        Assert.True(Logged("[Play Games] leaderboard: YOUR_LEADERBOARD_ID 42"));
        Press("achievements");
        Assert.True(Logged("[Play Games] achievements:"));
    }

    [Fact]
    public void FailedSignInFlashesTheConnectionAlert()
    {
        Start("main", ("High Score", 42));
        // Set after the startup sign-in has already succeeded, so each press has to sign in anew
        // for it to fail, and then no score reaches the board.
        PlayGamesPlatform.signInWorks = false;
        foreach (var command in new[] { "leaderboard", "achievements" })
        {
            Press(command);
            Assert.True(O("Connection Alert").activeSelf);
            // Each alert lasts under 0.5 s, so the second press starts with it hidden.
            Wait(0.5f);
            Assert.False(O("Connection Alert").activeSelf);
        }
        Assert.Empty(PlayGamesPlatform.Instance.scores);
        Assert.False(Logged("[Play Games] achievements:"));
    }

    [Fact]
    public void MuteAndUnmuteSetTheSourcesAndAreSaved()
    {
        Start();
        Press("mute");
        Assert.Equal(0, C<AudioSource>("Audio Music Src").volume);
        Assert.Equal(0, C<AudioSource>("Audio Sound Src").volume);
        // The Volume pref holds 1 for muted and 0 for sound on, and the reload below checks that
        // it is read back when the scene starts.
        Assert.Equal(1, PlayerPrefs.GetInt("Volume"));
        SceneManager.LoadScene("main");
        Wait(0.1f);
        Assert.False(O("Sound On").activeSelf);
        Assert.Equal(0, C<AudioSource>("Audio Music Src").volume);
        Press("unmute");
        // Unmuting sets the sound source to 0.7, not 1.
        Assert.Equal(0.7f, C<AudioSource>("Audio Sound Src").volume);
        Assert.True(O("Sound On").activeSelf);
        Assert.False(O("Sound Off").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Volume"));
    }

    [Fact]
    public void ShopAboutAndRestartLoadTheirScenes()
    {
        Start();
        Press("shop");
        Assert.Equal("shop", SceneName);
        Press("back", "about");
        Assert.Equal("about", SceneName);
        Press("back");
        Assert.Equal("main", SceneName);
        // A full run that crashes, so restart is checked from the crash screen, after the static
        // speed and run money have changed.
        Drive();
        Hit("Car B1");
        Wait(1);
        Press("restart");
        Assert.Equal("main", SceneName);
        Assert.True(O("Start Canvas").activeSelf);
        // Static fields outlive the scene swap, so these values show that restart puts the speed
        // back to 1 and the run money to 0.
        Assert.Equal(1, PlayerController.globalSpeed);
        Assert.Equal(0, MoneyController.runMoney);
    }

    [Fact]
    public void AboutOpensTheLinkAndGoesBack()
    {
        Start("about");
        Press("link");
        Assert.True(Logged("[open] https://developer.example/page"));
        Press("back");
        Assert.Equal("main", SceneName);
    }
}
