/*
 * These tests check the launch-time components for help, splash, usage limit and frame rate. The
 * helpers clear the Engine and build a fresh app each time, but PlayerPrefs is wiped only once per
 * test, when the test instance is constructed. Calling a helper again within one test therefore
 * simulates a later launch, which sees the counters and dates earlier launches stored.
 */
using System;
using UnityEngine;
using Xunit;

public class LaunchTests : SceneTest
{
    private UIButton LaunchHelp()
    {
        // Objects and the log are cleared but PlayerPrefs is kept, so a second call is a second
        // launch of the same install.
        Engine.Clear();
        log.Clear();
        GameStateUnique root = Root<GameStateUnique>();
        State<GameState>("Help", root);
        State<GameState>("Game", root);
        GameObject app = Engine.Build("App", null);
        ApplicationHelp help = app.AddComponent<ApplicationHelp>();
        help.HelpGameStateName = "Help";
        help.GameGameStateName = "Game";
        help.CallHelpButton = Engine.Build("Button", app).AddComponent<UIButton>();
        // Root and App are activated before the single first frame, so the help logic sees the
        // state tree already active.
        Begin(root, app.transform);
        return help.CallHelpButton;
    }

    [Fact]
    public void HelpShowsOnTheFirstLaunchAndOnAClickAfterwards()
    {
        UIButton button = LaunchHelp();
        // First launch: OpenedAppCount becomes 1, Help is entered and the help button is hidden.
        Assert.Equal(new[] { "+Root", "+Help" }, log);
        Assert.False(button.gameObject.activeInHierarchy);
        Assert.Equal(1, PlayerPrefs.GetInt("OpenedAppCount"));

        button = LaunchHelp();
        // On the second launch the count is 2, Game is entered and the button is shown. Its
        // OnClick then leaves Game, enters Help and hides the button again.
        Assert.Equal(new[] { "+Root", "+Game" }, log);
        Assert.True(button.gameObject.activeInHierarchy);
        Assert.Equal(2, PlayerPrefs.GetInt("OpenedAppCount"));
        button.gameObject.SendMessage("OnClick");
        Assert.Equal(new[] { "+Root", "+Game", "-Game", "+Help" }, log);
        Assert.False(button.gameObject.activeInHierarchy);
    }

    [Fact]
    public void SplashLoadsHelpFirstThenTheGameAndDrawsOneOfItsTextures()
    {
        Texture2D[] textures = { new Texture2D(1, 1), new Texture2D(1, 1) };
        // The first pass is a first launch and should load HelpScene. The second sees the
        // carried-over PlayerPrefs and should load GameScene.
        foreach (string scene in new[] { "HelpScene", "GameScene" })
        {
            Engine.Clear();
            ApplicationSplash splash = Engine.Build("Splash", null).AddComponent<ApplicationSplash>();
            splash.HelpSceneName = "HelpScene";
            splash.GameSceneName = "GameScene";
            splash.RandomTexture = textures;
            Begin(splash);
            Assert.Equal(scene, Application.loadedLevelName);
            // Either texture is accepted, since the choice is random.
            Assert.Contains(GUI.lastTexture, textures);
        }
    }

    /// <summary>
    /// A launch with the limit server unreachable; true when the app quit.
    /// </summary>
    private static bool LaunchLimit(ApplicationLimit.LimitType type, string value)
    {
        Engine.Clear();
        ApplicationLimit limit = Engine.Build("App", null).AddComponent<ApplicationLimit>();
        limit.limitType = type;
        limit.limitValue = value;
        Begin(limit);
        // Half a second of frames gives the limit check time to act before hasQuit is read.
        Engine.Run(0.5f);
        return Application.hasQuit;
    }

    [Fact]
    public void OpenCountLimitQuitsTheLaunchThatReachesIt()
    {
        // With a limit of "3", launches one and two run, and the third, which reaches the count,
        // quits.
        Assert.False(LaunchLimit(ApplicationLimit.LimitType.OpenCountLimit, "3"));
        Assert.False(LaunchLimit(ApplicationLimit.LimitType.OpenCountLimit, "3"));
        Assert.True(LaunchLimit(ApplicationLimit.LimitType.OpenCountLimit, "3"));
    }

    [Fact]
    public void DateLimitQuitsAfterItsDayAndAClockSetBackQuits()
    {
        // Yesterday's date quits and today's runs, so the limit day itself is still allowed.
        Assert.True(LaunchLimit(ApplicationLimit.LimitType.DateLimit, DateTime.Today.AddDays(-1).ToString()));
        Assert.False(LaunchLimit(ApplicationLimit.LimitType.DateLimit, DateTime.Today.ToString()));

        string tomorrow = DateTime.Today.AddDays(1).ToString();
        // A stored last-run date of tomorrow makes even a NoLimit launch quit. The stored date
        // must also stay tomorrow, not be replaced by today.
        PlayerPrefs.SetString(ApplicationLimit.LastRunDateKey, tomorrow);
        Assert.True(LaunchLimit(ApplicationLimit.LimitType.NoLimit, null));
        Assert.Equal(tomorrow, PlayerPrefs.GetString(ApplicationLimit.LastRunDateKey));
    }

    [Fact]
    public void UnparsedCountRunsAndAStoredLimitStaysInForce()
    {
        // A count that doesn't parse as an integer doesn't stop the app.
        Assert.False(LaunchLimit(ApplicationLimit.LimitType.OpenCountLimit, "three"));

        // A limit type and value saved by an earlier launch take effect even though this launch is
        // configured with NoLimit.
        PlayerPrefs.SetInt(ApplicationLimit.LastLimitTypeKey, (int)ApplicationLimit.LimitType.OpenCountLimit);
        PlayerPrefs.SetString(ApplicationLimit.LastLimitValueKey, "2");
        Assert.True(LaunchLimit(ApplicationLimit.LimitType.NoLimit, null));
    }

    [Fact]
    public void FrameRateIsSetInAwakeAndFramesFollowIt()
    {
        GameObject app = Engine.Build("App", null);
        app.AddComponent<ApplicationFrameRate>().FrameRate = 30;
        // Activation alone, with no frame run, must already have set targetFrameRate.
        app.SetActive(true);
        Assert.Equal(30, Application.targetFrameRate);

        Engine.Run(1);
        Assert.Equal(1f, Time.time, 4);
        // One more frame at 30 fps advances Time.time by 1/30 s, from 1 to about 1.0333.
        Engine.Frame();
        Assert.Equal(1f + 1f / 30, Time.time, 4);
    }
}
