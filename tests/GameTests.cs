/*
 * These tests check the game's scripts end to end on the stub engine. Each test builds a scene
 * with Program's BuildTitle or BuildMain, presses buttons and crosses triggers with Click and
 * Walk, and advances time with Host.Run. It then asserts on object state or on the lines the stubs
 * print, which Out captures. The stub keeps its objects, coroutines, time, input and scene in
 * static fields, so tests cannot run in parallel and the constructor resets that state.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scenes are the start's own; each test loads a fresh scene first.
public class GameTests
{
    /// <summary>
    /// Created once per test run and used as persistentDataPath, so save.dat lands in a temp folder
    /// that all tests share.
    /// </summary>
    static readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-tests")).FullName;

    public GameTests()
    {
        Time.timeScale = AudioListener.volume = 1;
        Advertisement.viewerResult = ShowResult.Finished;
        Input.held.Clear();
        Application.persistentDataPath = dir;
        // xUnit makes a new instance for each test, so this runs before every test. The load
        // destroys all objects left by the previous test, and with them their coroutines.
        SceneManager.LoadScene("Title");
    }

    static GameObject Find(string name) => GameObject.Find(name);
    static string Scene() => SceneManager.GetActiveScene().name;
    static T Get<T>(string name) => Find(name).GetComponent<T>();
    static bool Near(Vector3 a, Vector3 b) => Vector3.Distance(a, b) < 1e-4;

    static string Out(Action act)
    {
        var was = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { act(); } finally { Console.SetOut(was); }
        return log.ToString();
    }

    /// <summary>
    /// Run(0.1) gives five frames of 0.02 s, at t = 0.01 to 0.09, and the first of them runs every
    /// Start.
    /// </summary>
    static void TitleScene() { Program.BuildTitle(); Host.Run(0.1f); }
    static void MainScene() { Program.BuildMain(); Host.Run(0.1f); }

    [Fact]
    public void TitleShowsTheAndroidButtonOnly()
    {
        TitleScene();
        var platform = Find("Platform").transform;
        Assert.False(platform.FindChild("iOS").gameObject.activeSelf);
        Assert.True(platform.FindChild("Android").gameObject.activeSelf);
    }

    [Fact]
    public void TitleMenuMovesAfterScaledDelays()
    {
        TitleScene();
        Program.Click("Start");
        // 1.9 s is 95 frames and 0.2 s is 10 more, so the move to Main is expected between 1.9 and
        // 2.1 s after the click.
        Host.Run(1.9f);
        Assert.Equal("Title", Scene());
        Host.Run(0.2f);
        Assert.Equal("Main", Scene());
        var menu = new GameObject("Menu").AddComponent<TitleMenu>();
        Time.timeScale = 0.5f;
        // At timeScale 0.5, 3.9 s of frames add 1.95 s of scaled time and 0.2 s more reach 2.05 s.
        // So Exit is expected to quit after two scaled seconds, and toTitle after three at scale
        // 1.
        Assert.DoesNotContain("quit", Out(() => { menu.Exit(); Host.Run(3.9f); }));
        Assert.Contains("quit", Out(() => Host.Run(0.2f)));
        Time.timeScale = 1;
        menu.toTitle();
        Host.Run(2.9f);
        Assert.Equal("Main", Scene());
        Host.Run(0.2f);
        Assert.Equal("Title", Scene());
    }

    [Fact]
    public void BannerIsPickedByWeightShownAgainAndHidden()
    {
        // banner_view is private and static, so it is cleared by reflection to keep a banner from
        // an earlier test out of this one.
        typeof(AdMobLoader).GetField("banner_view", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Program.BuildTitle();
        // The weights are set after Load has woken the component but before the first frame's
        // Start; with weights 0 and 1 the second id is expected.
        Get<AdMobLoader>("AdMob").ratio = new[] { 0f, 1f };
        Assert.Contains("banner-b loaded", Out(() => Host.Run(0.1f)));
        Assert.Contains("banner-b hidden", Out(() => SceneManager.LoadScene("Main")));
        Assert.Contains("banner-b shown", Out(TitleScene));
    }

    [Theory]
    [InlineData(ShowResult.Finished)]
    [InlineData(ShowResult.Skipped)]
    [InlineData(ShowResult.Failed)]
    public void HintIsHiddenOnlyWhenTheAdFinished(ShowResult result)
    {
        TitleScene();
        Advertisement.viewerResult = result;
        var log = Out(() => Program.Click("Hint"));
        Assert.NotNull(Find("HintVeil"));
        // Two frames. The three hint objects are expected gone only after a Finished ad, and only
        // a Failed ad is expected to log an error.
        Host.Run(0.04f);
        Assert.Equal(result != ShowResult.Finished, new[] { "HintConfirm", "HintConfirmBack", "HintVeil" }.All(n => Find(n) != null));
        Assert.Equal(result == ShowResult.Failed, log.Contains("ERROR"));
    }

    [Fact]
    public void EarlierHintButtonHidesItself()
    {
        TitleScene();
        Program.Click("HintOld");
        // After four frames the button is still there; two frames later it is expected to have
        // hidden itself.
        Host.Run(0.08f);
        Assert.NotNull(Find("HintOld"));
        Host.Run(0.04f);
        Assert.Null(Find("HintOld"));
    }

    [Fact]
    public void RewardedAdLeadsBackToTheTitle()
    {
        MainScene();
        Program.Click("Retry");
        Host.Run(0.04f);
        Assert.Equal("Title", Scene());
    }

    [Fact]
    public void ForumOpensInTheInAppBrowser()
    {
        TitleScene();
        Assert.Contains("http://forum.example/game/ (URL as title: True, back: BACK, bar: #000000, text: #CCCCCC)", Out(() => Program.Click("Forum")));
        Assert.Contains("cache cleared", Out(Get<BrowserOpener>("Forum").OnClearCacheClicked));
    }

    [Fact]
    public void PageOpensOnStart() => Assert.Contains("[system browser] http://bbs.studio.example/haioku/", Out(TitleScene));

    [Fact]
    public void FloorChangesLoadTheirScenes()
    {
        MainScene();
        var floors = Get<SceneController>("Stairs");
        floors.Scene2F();
        Assert.Equal("2F02", Scene());
        floors.Scene1F();
        Assert.Equal("1F", Scene());
    }

    [Fact]
    public void SaveLoadAndDeleteProgress()
    {
        MainScene();
        Find("Player").transform.position = new Vector3(1, 2, 3);
        Program.Walk("Tri_Door", "Player");
        Program.Walk("Arrow", "Player");
        Program.Walk("Tri_Lamp", "Player", false);
        Get<Store>("Store").save();
        Assert.DoesNotContain("Tri_", File.ReadAllText(Path.Combine(dir, "save.dat")));

        SceneManager.LoadScene("Main");
        MainScene();
        Get<Store>("Store").load();
        Assert.Equal(new Vector3(1, 2, 3), Find("Player").transform.position);
        Assert.Null(Find("Door"));
        Assert.Null(Find("Lamp"));
        Host.Run(0.9f);
        Assert.NotNull(Find("Arrow Sign"));
        // After 0.9 s of frames following load, time is expected to run 100 times faster with the
        // volume at 0; 0.2 s later both are back to 1.
        Assert.Equal((100f, 0f), (Time.timeScale, AudioListener.volume));
        Host.Run(0.2f);
        Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));

        Store.delete();
        Assert.False(File.Exists(Path.Combine(dir, "save.dat")));
        Find("Player").transform.position = Vector3.zero;
        Get<Store>("Store").load();
        Assert.Equal(Vector3.zero, Find("Player").transform.position);
    }

    [Fact]
    public void EventCollidersFireOnlyForTheirTargetTag()
    {
        MainScene();
        var stranger = new GameObject("Stranger");
        stranger.AddComponent<CapsuleCollider>();
        // An untagged collider logs an error and LookCol does not open the door. A Player tag in
        // other letter case still does, and the lamp reacts only to leaving.
        Assert.Contains("ERROR", Out(() => Program.Walk("Tri_Door", "Stranger")));
        Program.Walk("Tri_Door", "LookCol");
        Assert.NotNull(Find("Door"));
        Find("Player").tag = "pLAYER";
        Program.Walk("Tri_Door", "Player");
        Assert.Null(Find("Door"));
        Program.Walk("Tri_Lamp", "Player");
        Assert.NotNull(Find("Lamp"));
        Program.Walk("Tri_Lamp", "Player", false);
        Assert.Null(Find("Lamp"));
    }

    /// <summary>
    /// BuildMain runs no frame, so the log line must come from the Invoker being woken during Load.
    /// </summary>
    [Fact]
    public void InvokerFiresOnAwake() => Assert.Contains("Main scene awake", Out(Program.BuildMain));

    [Fact]
    public void HallucinationVoicesPlayOnceEachOnlyOnceArmed()
    {
        MainScene();
        var log = Out(() =>
        {
            // 02 comes first while its collider is still disabled, then repeats follow, so exactly
            // one ojisan01 line and one ojisan02 line are expected.
            foreach (var t in new[] { "02", "01", "01", "02", "02" }) Program.Walk("Tri_SEOjisan" + t, "LookCol");
        });
        // Each piece after the split is one audio line; its first eight characters cover the clip
        // name up to its suffix, so either clip of a pair matches.
        Assert.Equal(new[] { "ojisan01", "ojisan02" }, log.Split("[audio] ").Skip(1).Select(s => s[..8]));
        Assert.Contains("at (3.00, 1.00, 2.00)", log);
    }

    [Fact]
    public void WallPushAnimatesShakesAndWooshes()
    {
        MainScene();
        var camera = Find("Main Camera").transform;
        var log = Out(() => { Program.Walk("Tri_WallPush", "LookCol"); Host.Run(0.1f); });
        Assert.True(Get<Animator>("Tri_WallPush").enabled);
        Assert.Contains("trigger WallPush", log);
        Assert.Contains("woosh_005", log);
        // The camera starts at the origin, so any offset shows the shake; a second later it must
        // be back at the origin.
        Assert.NotEqual(Vector3.zero, camera.position);
        Host.Run(1);
        Assert.Equal(Vector3.zero, camera.position);
    }

    [Fact]
    public void EachDisableCallHasItsOwnTimer()
    {
        MainScene();
        var animator = Get<Animator>("Tri_WallPush");
        animator.enabled = true;
        Get<DisableAnimator>("Tri_WallPush").WaitAndDisable(1);
        // The 0.5 s call is expected to disable the animator between 0.44 and 0.54 s. After
        // re-enabling, the 1 s call disables it again by 1.04 s.
        Get<DisableAnimator>("Tri_WallPush").WaitAndDisable(0.5f);
        Host.Run(0.45f);
        Assert.True(animator.enabled);
        Host.Run(0.1f);
        Assert.False(animator.enabled);
        animator.enabled = true;
        Host.Run(0.5f);
        Assert.False(animator.enabled);
    }

    [Fact]
    public void WarpsMoveTheirObjectASecondAfterEachEnable()
    {
        MainScene();
        var player = Find("Player").transform;
        Program.Walk("Tri_Stairs", "LookCol");
        Host.Run(0.9f);
        Assert.Equal(new Vector3(0, 1, -5), player.position);
        // The warp is expected to move the player between 0.9 and 1.1 s after the stairs enable
        // it, and Warp1F within 1.1 s of its own enable.
        Host.Run(0.2f);
        Assert.Equal(new Vector3(-4.7f, 4.45f, 1f), player.position);
        Get<Warp1F>("Warp1F").enabled = true;
        Host.Run(1.1f);
        Assert.Equal(new Vector3(-4.64f, 1.14f, -2.55f), player.position);
    }

    [Fact]
    public void DebugKeysMoveThePlayerTheLaterKeyWinning()
    {
        MainScene();
        Input.held.UnionWith(new[] { KeyCode.Space, KeyCode.K });
        Host.Run(0.04f);
        Assert.Equal(new Vector3(-8.2f, 0.95f, 2f), Find("Player").transform.position);
        Input.held.Add(KeyCode.J);
        Find("Ghost").transform.position = Vector3.zero;
        Host.Run(0.04f);
        Assert.Equal(new Vector3(-8.13f, 4.386f, -0.91f), Find("Player").transform.position);
        Assert.Equal(new Vector3(-8.13f, 4.386f, -0.91f), Find("Ghost").transform.position);
    }

    [Fact]
    public void SignAndGhostFaceTheCamera()
    {
        MainScene();
        var camera = Find("Main Camera").transform;
        camera.rotation = Quaternion.Euler(30, 90, 20);
        Host.Run(0.04f);
        Assert.True(Near(Find("Sign").transform.rotation * Vector3.up, camera.rotation * Vector3.back));
        Assert.True(Near(Find("Ghost").transform.forward, new Vector3(1, 0, 0)));
    }

    [Fact]
    public void WindBlowsInsideTheBoxForItsDuration()
    {
        MainScene();
        var curtain = Find("Curtain");
        var cloth = curtain.GetComponent<Cloth>();
        Assert.Equal((new Vector3(0, 0, 2), new Vector3(1, 0, 1)), (cloth.externalAcceleration, cloth.randomAcceleration));
        curtain.transform.position = new Vector3(2, 0, 0);
        Host.Run(0.04f);
        // At x = 2 the curtain lies outside the box from -1 to 1 set in BuildMain, so both forces
        // are expected to be zero.
        Assert.Equal((Vector3.zero, Vector3.zero), (cloth.externalAcceleration, cloth.randomAcceleration));
        curtain.transform.position = Vector3.zero;
        Host.Run(2.8f);
        // Back inside, the force is expected to be on after 2.8 s more and off 0.1 s later, and
        // the Wind component disabled after three further seconds.
        Assert.Equal(new Vector3(0, 0, 2), cloth.externalAcceleration);
        Host.Run(0.1f);
        Assert.Equal(Vector3.zero, cloth.externalAcceleration);
        Host.Run(3);
        Assert.False(curtain.GetComponent<Wind>().enabled);
    }

    [Fact]
    public void ArrowSignIsRemovedAfterItsDelay()
    {
        MainScene();
        Program.Walk("Arrow", "Player");
        // The sign's Destroy(2) is expected to remove it between 1.9 and 2.1 s after the Arrow
        // trigger.
        Host.Run(1.9f);
        Assert.NotNull(Find("Arrow Sign"));
        Host.Run(0.2f);
        Assert.Null(Find("Arrow Sign"));
    }
}
