// The Unity player's part: builds the scenes, plays each input line "H V F" (the axes, 1 while Fire1
// is held) as one second of 60 frames, and prints what the scene shows. Clip names stand for sounds.
using System;
using System.Collections.Generic;
using System.Linq;
using Pathfinding;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Public so tests can reset and read it; it stays null until BuildScene runs, and Show prints
    /// splash while it is.
    /// </summary>
    public static Player player;
    /// <summary>
    /// Shared by BuildScene and MakeCleaner so every Seeker searches the same nodes and distances.
    /// </summary>
    static Map map;

    public static void Main()
    {
        Boot();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // Appending three zeros pads short lines: "1" parses as 1 0 0 0, a blank line as all
            // zeros, and numbers past the third are ignored; a token float.Parse rejects throws
            // and ends Main.
            float[] input = (line + " 0 0 0").Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(float.Parse).ToArray();
            Input.axes["Horizontal"] = input[0];
            Input.axes["Vertical"] = input[1];
            Input.axes["Fire1"] = input[2];
            // Sixty frames of Time.deltaTime, one sixtieth each, make one second, so Time.time
            // rises by one per input line.
            for (int i = 0; i < 60; i++)
                PlayerLoop.RunFrame();
            Console.WriteLine(Show());
        }
    }

    static string Show()
    {
        if (player == null)
            return $"{Time.time:0}s splash";
        string shown = $"{Time.time:0}s Player {player.transform.position}";
        if (player.speechBubbleParent.activeSelf)
            shown += $" says \"{player.speechBubbleText.text}\"";
        foreach (Cleaner c in player.workers)
            shown += $" | {c.gameObject.name} {c.transform.position}{(c.working ? " working" : "")}";
        return shown;
    }

    // The splash scene, and "Scene" registered for SceneLoader to load.
    public static void Boot()
    {
        SceneManager.scenes["Scene"] = BuildScene;
        Make("Splash").AddComponent<SceneLoader>();
    }

    static void BuildScene()
    {
        Make("Sky").AddComponent<NightSky>().cam = Make("Camera").transform;
        RotationManager wind = Make("Wind").AddComponent<RotationManager>();
        wind.localForce = new Vector2(0.1f, 0);
        wind.localRotation = new Vector3(0, 0, 5);
        GameObject music = Make("Music");
        music.AddComponent<AudioSource>();
        MusicPlayer musicPlayer = music.AddComponent<MusicPlayer>();
        musicPlayer.musics = Clips("theme", "ballad");
        // The times pair with musics by index, so each clip has its own time: 15 for theme and 20
        // for ballad.
        musicPlayer.times = new float[] { 15, 20 };
        GameObject waves = Make("Waves");
        waves.AddComponent<AudioSource>();
        WaveSoundManager waveSounds = waves.AddComponent<WaveSoundManager>();
        waveSounds.windClips = Clips("wind1", "wind2");
        waveSounds.myClip = Clips("wave")[0];

        map = Make("Map").AddComponent<Map>();
        // The nodes are A (0,0), B (4,0), C (4,3) and D (8,3). Range(0, 3) links each node to the
        // next (A–B, B–C, C–D), so the only route from A to D passes every node.
        map.nodes = new List<Transform> { Make("A").transform, Make("B", 4, 0).transform, Make("C", 4, 3).transform, Make("D", 8, 3).transform };
        map.distances = Enumerable.Range(0, 3).Select(i => new WalkableDistance { left = map.nodes[i], right = map.nodes[i + 1] }).ToList();

        GameObject body = Make("Player", 0, -1);
        body.AddComponent<Rigidbody2D>();
        player = body.AddComponent<Player>();
        player.audioSource = body.AddComponent<AudioSource>();
        player.walkingSounds = Clips("step1", "step2");
        player.speed = 2;
        player.talkTime = 2;
        GameObject sprite = Make("PlayerSprite");
        sprite.transform.parent = body.transform;
        player.sRenderer = sprite.AddComponent<SpriteRenderer>();
        player.animator = sprite.AddComponent<Animator>();
        sprite.AddComponent<WalkSounds>();
        player.speechBubbleParent = Make("SpeechBubble");
        player.speechBubbleText = player.speechBubbleParent.AddComponent<Text>();
        player.speechBubbleParent.SetActive(false);
        // NearCleaner starts about 1.1 from the player at (0,−1) and heads for D; FarCleaner
        // starts about 8.1 away and heads for C.
        player.workers = new[] { MakeCleaner("NearCleaner", 0.5f, 0, map.nodes[3]), MakeCleaner("FarCleaner", 8, 0, map.nodes[2]) };

        // From (0,2) the nearest node is A, 2 away against about 4.1 for C and 4.5 for B, so the
        // Assistant's route runs from A to B.
        GameObject helper = Make("Assistant", 0, 2);
        helper.AddComponent<Seeker>().map = map;
        Assistant assistant = helper.AddComponent<Assistant>();
        assistant.targetPosition = map.nodes[1];
        assistant.nextWaypointDistance = 0.2f;
    }

    static Cleaner MakeCleaner(string name, float x, float y, Transform target)
    {
        GameObject body = Make(name, x, y);
        body.AddComponent<Seeker>().map = map;
        Cleaner cleaner = body.AddComponent<Cleaner>();
        cleaner.sRenderer = body.AddComponent<SpriteRenderer>();
        cleaner.animator = body.AddComponent<Animator>();
        cleaner.audioSource = body.AddComponent<AudioSource>();
        cleaner.walkingSounds = Clips("step1", "step2");
        cleaner.speed = 2;
        cleaner.nextWaypointDistance = 0.2f;
        cleaner.targetPosition = target;
        // Home is a separate object left at the start coordinates, so it stays put while the
        // cleaner moves.
        cleaner.homePosition = Make(name + "Home", x, y).transform;
        return cleaner;
    }

    /// <summary>
    /// The GameObject constructor adds each object to GameObject.all, so anything made here runs in
    /// the player loop; z is always 0.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0)
    {
        GameObject made = new GameObject(name);
        made.transform.position = new Vector3(x, y, 0);
        return made;
    }

    /// <summary>
    /// Each call makes new clips that carry only a name, so the two cleaners hold separate arrays
    /// with the same names.
    /// </summary>
    static AudioClip[] Clips(params string[] names) => names.Select(n => new AudioClip { name = n }).ToArray();
}
