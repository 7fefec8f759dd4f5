/*
 * Runs the example's scenes under xUnit against the engine in stubs, with a fresh setup for each
 * test. The constructor wipes the static engine state, points the console at a buffer and boots
 * the splash. Play then loads the scene directly, and Run steps whole frames. Assertions read
 * components reached through GameObject.all, and Count checks printed lines, where each
 * PlayOneShot appears as "object: clip".
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Each test plays the scenes that example/Program.cs builds, a frame at a time.
public class JobTests
{
    readonly StringWriter console = new();
    Player player => Program.player;

    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every one and no static
    /// list, clock or axis carries over.
    /// </summary>
    public JobTests()
    {
        GameObject.all.Clear();
        Time.frameCount = 0;
        Input.axes.Clear();
        Program.player = null;
        Console.SetOut(console);
        Program.Boot();
    }

    static void Run(float seconds)
    {
        // Runs frames while i < seconds × 60: 2.5 s gives 150 frames, and 0 gives none.
        for (int i = 0; i < seconds * 60; i++)
            PlayerLoop.RunFrame();
    }

    static void Play(float seconds)
    {
        // LoadScene clears GameObject.all first, so the splash booted by the constructor is
        // dropped and no longer runs.
        SceneManager.LoadScene("Scene");
        Run(seconds);
    }

    static T Find<T>() => GameObject.all.Select(g => g.GetComponent<T>()).First(c => c != null);
    int Count(string text) => console.ToString().Split('\n').Count(l => l.Contains(text));
    static void Near(float x, float y, Transform at) => Assert.True((at.position - new Vector3(x, y, 0)).magnitude < 0.2f);

    [Fact]
    public void SplashLoadsTheSceneAfterSevenSeconds()
    {
        Run(6.9f);
        Assert.Null(player);
        Run(0.2f);
        Assert.NotNull(player);
    }

    [Fact]
    public void AxesMoveThePlayerWithTheWindAndTurnItsSprite()
    {
        Input.axes["Horizontal"] = Input.axes["Vertical"] = 1;
        Play(1);
        // Speed 2 for one second moves y from −1 to 1 and x by 2; the last 0.2 on x is the wind's.
        Assert.Equal(2.2, player.transform.position.x, 2);
        Assert.Equal(1, player.transform.position.y, 2);
        Assert.True(player.sRenderer.flipX);
    }

    [Fact]
    public void Fire1ShowsTheOrderForTalkTimeAndSendsOnlyNearCleaners()
    {
        Play(0);
        // From (−5,−5) no cleaner is within reach, so holding Fire1 sends none. Back at (0,−1),
        // only NearCleaner, about 1.1 away, is sent.
        player.transform.position = new Vector3(-5, -5, 0);
        Input.axes["Fire1"] = 1;
        Run(0.1f);
        Assert.All(player.workers, c => Assert.Null(c.path));
        player.transform.position = new Vector3(0, -1, 0);
        Run(0.4f);
        Assert.NotNull(player.workers[0].path);
        Assert.Null(player.workers[1].path);
        Assert.Equal("Go to work!", player.speechBubbleText.text);
        Input.axes["Fire1"] = 0;
        // Fire1 was held until 0.5 s, so with talkTime 2 the bubble still shows at 2.4 s and is
        // gone by 2.6 s.
        Run(1.9f);
        Assert.True(player.speechBubbleParent.activeSelf);
        Run(0.2f);
        Assert.False(player.speechBubbleParent.activeSelf);
    }

    [Fact]
    public void SentCleanerWalksTheRouteWorksAndWalksHomeTenSecondsLater()
    {
        Play(0.1f);
        Cleaner cleaner = player.workers[0];
        cleaner.GoToWork();
        // The route is A, B, C, D, then the target D again, because StartPath appends the end
        // point after the node chain.
        Assert.Equal("(0.00, 0.00)(4.00, 0.00)(4.00, 3.00)(8.00, 3.00)(8.00, 3.00)", string.Concat(cleaner.path.vectorPath));
        Run(6);
        Assert.True(cleaner.working);
        var path = cleaner.path;
        cleaner.GoToWork();
        Assert.Same(path, cleaner.path);
        Run(9);
        Near(8, 3, cleaner.transform);
        Run(7);
        Assert.False(cleaner.working);
        Near(0.5f, 0, cleaner.transform);
    }

    [Fact]
    public void TargetThatNoWalkableLineReachesLeavesTheCleanerWhereItIs()
    {
        Play(0.1f);
        Cleaner cleaner = player.workers[0];
        // Index 2 is the C–D link, so D's cost stays infinite and the Seeker reports an error.
        cleaner.GetComponent<Pathfinding.Seeker>().map.distances.RemoveAt(2);
        cleaner.GoToWork();
        Run(2);
        Assert.Null(cleaner.path);
        Near(0.5f, 0, cleaner.transform);
    }

    [Fact]
    public void AssistantWalksItsPathToTheTarget()
    {
        Play(4);
        Assistant assistant = Find<Assistant>();
        Assert.Equal(0, assistant.path.vectorPath[0].y);
        Near(4, 0, assistant.transform);
        Assert.Equal(1, Count("End Of Path Reached"));
    }

    [Fact]
    public void WalkingPlaysFootstepsInTurn()
    {
        Play(0.1f);
        player.workers[0].GoToWork();
        Input.axes["Horizontal"] = 1;
        Run(1);
        // One second of walking gives two walk events, at frames 29 and 59, so each walker plays
        // step1 once and step2 once.
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { "Player: step1", "Player: step2", "NearCleaner: step1", "NearCleaner: step2" }.Select(Count));
    }

    [Fact]
    public void MusicPlaysAnotherAfterItsTime()
    {
        Play(0.1f);
        MusicPlayer music = Find<MusicPlayer>();
        // Finds the clip that started, printed once, and stops 0.2 s before its time; 0.3 s more
        // must start the second clip.
        Run(music.times[Array.FindIndex(music.musics, m => Count(m.name) == 1)] - 0.2f);
        Assert.Equal(1, Count("Music: "));
        Run(0.3f);
        Assert.Equal(2, Count("Music: "));
    }

    [Fact]
    public void WindClipsPlayInTurnEveryFiveSecondsAndPlayPlaysTheWave()
    {
        Play(4.9f);
        Assert.Equal(0, Count("wind2"));
        Run(5.2f);
        Assert.Equal(1, Count("wind2"));
        // Wind1 plays at 0 and 10 s and wind2 at 5 s, so by 10.1 s the counts are two and one.
        Assert.Equal(2, Count("wind1"));
        Find<WaveSoundManager>().Play();
        Assert.Equal(1, Count("Waves: wave"));
    }

    [Fact]
    public void SpritesTakeTheWindRotationAndTheSkyTheCamera()
    {
        Play(0);
        NightSky sky = Find<NightSky>();
        sky.cam.rotation = Quaternion.Euler(new Vector3(0, 0, 30));
        Run(0.1f);
        Assert.Equal(sky.cam.rotation, sky.transform.rotation);
        Quaternion wind = Quaternion.Euler(Find<RotationManager>().localRotation);
        Assert.Equal(wind, player.sRenderer.transform.rotation);
        Assert.Equal(wind, player.workers[1].sRenderer.transform.rotation);
    }
}
