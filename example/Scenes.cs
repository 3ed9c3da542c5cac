// The host's part: builds the three scenes that the scripts expect, as Unity would load them from
// scene files, with inspector values as a release build sets them (Trial and Ads on, Blackberry
// off). Art and sound are blank placeholders; prefabs sit under an inactive holder.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Engine.Scene(0, Menu);
        Engine.Scene(1, Level);
        Engine.Scene(2, Flight);
    }

    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

    static Material Blank(string name, float r = 1f, float g = 1f, float b = 1f) => new Material(name, new Color(r, g, b));

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static GameObject Empty(string name, Transform parent, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>A box with a blank renderer and, when solid, a collider of its size.</summary>
    static GameObject Box(string name, Transform parent, Vector3 localPosition, Vector3 scale, string tag = "Untagged", bool solid = true)
    {
        GameObject go = Empty(name, parent, localPosition);
        go.tag = tag;
        go.transform.localScale = scale;
        go.AddComponent<MeshRenderer>().sharedMaterial = Blank(name);
        if (solid)
        {
            go.AddComponent<Collider>();
        }
        return go;
    }

    static TextMesh Text(string name, Transform parent, Vector3 localPosition, string text = "", bool shown = true)
    {
        TextMesh mesh = Empty(name, parent, localPosition).AddComponent<TextMesh>();
        mesh.text = text;
        mesh.GetComponent<Renderer>().sharedMaterial = Blank(name);
        mesh.GetComponent<Renderer>().enabled = shown;
        return mesh;
    }

    static Transform PrefabHolder()
    {
        GameObject holder = new GameObject("Prefabs");
        holder.SetActive(false);
        return holder.transform;
    }

    static GameObject Camera(Vector3 position, Quaternion rotation)
    {
        GameObject cam = new GameObject("Main Camera", typeof(Camera));
        cam.tag = "MainCamera";
        cam.transform.position = position;
        cam.transform.rotation = rotation;
        return cam;
    }

    // ---------------------------------------------------------------- 0: menu

    static void Menu()
    {
        Transform prefabs = PrefabHolder();
        GameObject debug = Text("DebugOverlay", prefabs, V(0, 7.5f, -1), "DEBUG").gameObject;
        debug.tag = "debug";

        GameObject music = new GameObject("MusicSource");
        music.AddComponent<AudioSource>().clip = Clip("music");
        Camera(V(0, 0, -10), Quaternion.identity).AddComponent<PositionCamera>();

        Transform origin = Empty("PanelOrigin", null, V(0, -14, -1)).transform;
        Transform dest = Empty("PanelDest", null, V(0, 0, -1)).transform;
        GameObject highScores = Panel("HighScores", origin);
        GameObject help = Panel("Help", origin);

        Transform brickOptions = Empty("BrickOptions", null, Vector3.zero).transform;
        Box("NewGame", brickOptions, V(-2, 2, 0), V(3, 1.5f, 1), "NewGame");
        Box("Continue", brickOptions, V(2, 2, 0), V(3, 1.5f, 1), "Continue");
        GameObject cover = Box("ContinueCover", brickOptions, V(2, 2, -0.6f), V(3.2f, 1.7f, 0.1f), solid: false);
        GameObject options = Empty("Options", null, Vector3.zero);
        GameObject sound = Box("SoundToggle", options.transform, V(-3, -2, 0), V(1.5f, 1.5f, 1), "GUI_SoundToggle");
        GameObject musicToggle = Box("MusicToggle", options.transform, V(-1, -2, 0), V(1.5f, 1.5f, 1), "GUI_MusicToggle");
        Box("HighScoreButton", options.transform, V(1, -2, 0), V(1.5f, 1.5f, 1), "GUI_HighScore");
        Box("HelpButton", options.transform, V(3, -2, 0), V(1.5f, 1.5f, 1), "GUI_Help");
        Box("DebugButton", options.transform, V(-3, -4.5f, 0), V(1.5f, 1, 1), "GUI_Debug");
        Box("Watermark", null, V(3, -7, 0), V(2.5f, 0.8f, 1), "GUI_Watermark");
        Text("menuCountDown", null, V(0, 4, 0));
        Text("Loading", null, V(0, 0, -2), "Loading...", false);
        Box("AdDisplay", null, V(0, -6, 0.5f), V(8, 1.2f, 0.1f), solid: false).AddComponent<AdsDisplay>();
        Box("bbb", null, V(-3, -7, 0), V(1, 1, 0.1f), solid: false).GetComponent<Renderer>().enabled = false;

        GameObject title = Text("Title", null, V(0, 6, 0), "BRICK BREAKER").gameObject;
        title.AddComponent<TextOutline>();
        MainMenu_BrickRotate orbit = Box("OrbitingBrick", null, V(-2, 5, 1), V(0.5f, 0.5f, 0.5f), solid: false).AddComponent<MainMenu_BrickRotate>();
        orbit.center = Empty("OrbitCenter", null, V(-3, 5, 1)).transform;
        orbit.axis = Vector3.forward;
        Box("SlidingBrick", null, V(3, 4, 1), V(0.5f, 0.5f, 0.5f), solid: false).AddComponent<MainMenu_BrickSlide>();
        Box("SpinningGem", null, V(0, -3.5f, 0.5f), V(0.5f, 0.5f, 0.5f), solid: false).AddComponent<SpinningItem>();

        GameObject menu = new GameObject("Menu");
        MenuTouch touch = menu.AddComponent<MenuTouch>();
        touch.Trial = true;
        touch.Ads = true;
        touch.Blackberry = false;
        touch.materials = new[] { Blank("MusicOn", 0, 1, 0), Blank("MusicOff", 1, 0, 0), Blank("SoundOff", 1, 0, 0), Blank("SoundOn", 0, 1, 0) };
        touch.continuedisabled = cover;
        touch.options = options;
        touch.debug = debug;
        touch.musicsource = music;
        touch.menusound = Clip("menu");
        touch.panel_origin = origin;
        touch.panel_dest = dest;
        touch.sound_toggle = sound;
        touch.music_toggle = musicToggle;
        touch.hscore_text = highScores.transform.GetChild(0).GetComponent<TextMesh>();
        touch.hscore_text_bg = highScores.transform.GetChild(1).GetComponent<TextMesh>();
        touch.help_text = help.transform.GetChild(0).GetComponent<TextMesh>();
        touch.help_text_bg = help.transform.GetChild(1).GetComponent<TextMesh>();
        menu.AddComponent<AudioSource>();
        GazeMenu gaze = menu.AddComponent<GazeMenu>();
        gaze._tags.AddRange(new[] { "NewGame", "Continue", "GUI_SoundToggle", "GUI_MusicToggle", "GUI_HighScore", "GUI_Help", "GUI_Debug" });
        gaze.highlight_material = Blank("Highlight", 1, 1, 0);
    }

    /// <summary>A panel below the screen, tagged by its name, whose collider is on once it is up.</summary>
    static GameObject Panel(string name, Transform origin)
    {
        GameObject panel = Box(name, null, origin.position, V(8, 10, 0.2f), name);
        panel.GetComponent<Collider>().enabled = false;
        Text(name + "Text", panel.transform, V(0, 0.3f, -1));
        Text(name + "TextBG", panel.transform, V(0, 0.3f, -0.5f));
        return panel;
    }

    // ---------------------------------------------------------------- 1: level

    static void Level()
    {
        Transform prefabs = PrefabHolder();
        GameObject block = Box("ParticleBlock", prefabs, Vector3.zero, V(0.2f, 0.2f, 0.2f), solid: false);
        block.AddComponent<Rigidbody>();
        block.AddComponent<ParticalBlockDIe>();
        GameObject spark = Box("Spark", prefabs, Vector3.zero, V(0.1f, 0.1f, 0.1f), solid: false);
        spark.AddComponent<Rigidbody>();
        spark.AddComponent<ParticalSparkDie>();
        GameObject coin = Box("Coin", prefabs, Vector3.zero, V(0.3f, 0.1f, 0.3f), solid: false);
        coin.AddComponent<Rigidbody>();
        GameObject heart = Box("Heart", prefabs, Vector3.zero, V(0.5f, 0.5f, 0.1f), solid: false);
        heart.AddComponent<SpinningItem>().direction = "up";
        GameObject nag = Empty("UnlockAd", prefabs, Vector3.zero);
        nag.AddComponent<UnlockAd>();

        GameObject ball = Box("ball", prefabs, V(0, 9, 0), V(0.5f, 0.5f, 0.5f), "Ball");
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<AudioSource>();
        Empty("trail", ball.transform, Vector3.zero).AddComponent<TrailRenderer>().sharedMaterials = new[] { Blank("TrailA"), Blank("TrailB") };
        ballScript script = ball.AddComponent<ballScript>();
        script.particleBlock = block;
        script.particleSpark = spark;
        script.heart = heart;
        script.gem = Gem("Gem", prefabs, block, 0.4f);
        script.biggem = Gem("BigGem", prefabs, block, 0.8f);
        script.Coin = coin;
        script.bounce = Clip("bounce");
        script.alert = Clip("alert");
        script.launch = Clip("launch");
        script.zap = Clip("zap");
        script.deadpower = Clip("deadpower");
        script.oneup = Clip("oneup");
        script.gemup = Clip("gemup");
        script.largeballSound = Clip("largeball");
        script.brickDeath = new[] { Clip("brick1"), Clip("brick2"), Clip("brick3") };
        script.num_particles = 10;
        script.particleDistance = 3;
        script.oneup_interval = 500;

        new GameObject("Directional Light", typeof(Light));
        GameObject cam = Camera(V(0, 16, 0), Quaternion.Euler(90, 0, 0));
        CamFollow follow = cam.AddComponent<CamFollow>();
        follow.boundH = 3;
        follow.boundV = 3;
        TextMesh gameover = Text("ScoreText_gameover", cam.transform, V(0, 0, 5), "Game Over", false);
        TextMesh paused = Text("PausedText", cam.transform, V(0, 1, 5), "Paused", false);
        TextMesh pausedBg = Text("PausedTextBG", cam.transform, V(0, 1, 5.1f), "Paused", false);
        GameObject board = Empty("ScoreBoard", null, V(0, 12, 5));
        board.tag = "ScoreBoard";

        GameObject paddle = Box("paddle", null, V(0, 11, 0), V(3, 0.4f, 3), "Paddle");
        paddle.AddComponent<paddleScript>();
        GameObject plane = Box("GazePlane", null, V(0, 14.5f, 0), V(30, 0.1f, 30), "GazePlane");
        plane.GetComponent<Renderer>().enabled = false;
        plane.GetComponent<Collider>().isTrigger = true;
        plane.layer = 8;
        GazeMove gaze = paddle.AddComponent<GazeMove>();
        gaze.GazePlane = plane;
        gaze.PaddleObject = paddle;
        gaze.layerMask = 1 << 8;
        GameObject deathField = Box("DeathField", null, V(0, 13, 0), V(30, 1, 30), "DeathField");
        deathField.GetComponent<Renderer>().enabled = false;
        deathField.AddComponent<AudioSource>();
        DeathScript death = deathField.AddComponent<DeathScript>();
        death.death = Clip("death");
        death.particleBlock = block;

        GameObject controller = new GameObject("GameController");
        GameController gc = controller.AddComponent<GameController>();
        controller.AddComponent<AudioSource>();
        controller.AddComponent<AdsManager>().unlockAd = nag;
        gc.Trial = true;
        gc.Ads = true;
        gc.Blackberry = false;
        gc.Rooms = new GameObject[5];
        gc.BrickLevels = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            gc.Rooms[i] = Room(i, prefabs);
            gc.BrickLevels[i] = Bricks(i, prefabs);
        }
        gc.LevelPosition_current = Empty("LevelPosition_current", null, Vector3.zero).transform;
        gc.LevelPosition_old = Empty("LevelPosition_old", null, V(0, -40, 0)).transform;
        gc.LevelPosition_new = Empty("LevelPosition_new", null, V(0, 40, 0)).transform;
        gc.BrickPosition = gc.LevelPosition_current;
        gc.scoreGUI = Text("Score", board.transform, V(-3, 0, 0));
        ScoreWobble wobble = gc.scoreGUI.gameObject.AddComponent<ScoreWobble>();
        wobble.degrees = 5;
        wobble.speed = 2;
        gc.roundGUI = Text("Round", board.transform, V(-1, 0, 0));
        gc.levelGUI = Text("Level", board.transform, V(1, 0, 0));
        gc.lifeGUI = Text("Lives", board.transform, V(3, 0, 0));
        gc.gameover_text = gameover;
        gc.paused_text = paused;
        gc.paused_textbg = pausedBg;
        gc.alert = Clip("alert");
        gc.multiballSound = Clip("multiball");
        gc.ballPrefab = ball;
        gc.numBallsInPlay = 1;
        ((GameObject)Object.Instantiate(ball)).name = "ball";
    }

    static GameObject Gem(string name, Transform prefabs, GameObject block, float size)
    {
        GameObject gem = Box(name, prefabs, Vector3.zero, V(size, size, size), solid: false);
        gem.AddComponent<SpinningItem>().direction = "up";
        ParticleBlockSpawn confetti = gem.AddComponent<ParticleBlockSpawn>();
        confetti.particleBlock = block;
        confetti.duration = 0.5f;
        return gem;
    }

    /// <summary>A room: walls around a floor whose door opens at the end of a level.</summary>
    static GameObject Room(int index, Transform prefabs)
    {
        GameObject room = Empty("Room" + index, prefabs, Vector3.zero);
        room.tag = "Room";
        Box("Floor", room.transform, V(0, -0.5f, 0), V(10, 1, 10), "Floor").AddComponent<nextleveldoor>();
        Box("WallLeft", room.transform, V(-5.5f, 6, 0), V(1, 14, 12));
        Box("WallRight", room.transform, V(5.5f, 6, 0), V(1, 14, 12));
        Box("WallBack", room.transform, V(0, 6, 5.5f), V(12, 14, 1));
        Box("WallFront", room.transform, V(0, 6, -5.5f), V(12, 14, 1));
        return room;
    }

    /// <summary>A brick set: a column under the ball's launch point. The ball, launched straight
    /// down, only ever goes up and down that column in the plain physics here, so set 0 is cleared
    /// with no input, while set 1 adds a brick orbiting the column and one sliding beside it, which
    /// it never meets: there the rally goes on until the paddle misses.</summary>
    static GameObject Bricks(int index, Transform prefabs)
    {
        GameObject set = Empty("Bricks" + index, prefabs, Vector3.zero);
        set.tag = "BrickParent";
        foreach (float y in new[] { 2f, 4f, 6f })
        {
            Brick(set.transform, V(0, y, 0));
        }
        if (index == 1)
        {
            BrickRotate orbit = Brick(set.transform, V(3, 8, 0)).AddComponent<BrickRotate>();
            orbit.center = Empty("Center", set.transform, V(0, 8, 0)).transform;
            orbit.radius = 3;
            Brick(set.transform, V(-3.5f, 3, 3)).AddComponent<BrickSlide>();
        }
        return set;
    }

    static GameObject Brick(Transform set, Vector3 localPosition)
    {
        GameObject brick = Box("Brick", set, localPosition, V(2, 1, 2), "Brick");
        brick.GetComponent<Collider>().isTrigger = true;
        brick.AddComponent<AudioSource>();
        brick.AddComponent<brickScript>();
        return brick;
    }

    // ---------------------------------------------------------------- 2: flight

    static void Flight()
    {
        new GameObject("Directional Light", typeof(Light));
        GameObject ship = new GameObject("Ship", typeof(Rigidbody), typeof(FlightControls), typeof(FlightControl));
        ship.GetComponent<AudioSource>().clip = Clip("engine");
        ship.GetComponent<FlightControls>().RotationSpeed = 100;
        Box("Hull", ship.transform, Vector3.zero, V(1, 0.5f, 2), solid: false);
        Text("sensor_rotation", null, V(-3, 3, 5));
        Text("speed", null, V(0, 3, 5));
        Text("sensor_velocity", null, V(3, 3, 5));
        GameObject cam = Camera(V(0, 2, -6), Quaternion.identity);
        cam.AddComponent<MouseLook>();
        MoveTowards follow = cam.AddComponent<MoveTowards>();
        follow.target = ship.transform;
        follow.speed = 2;
        Box("World", null, V(0, -5, 0), V(50, 1, 50), solid: false).AddComponent<World_Tilt>();
        Box("Tilt", null, V(5, 0, 10), V(2, 2, 2), solid: false).AddComponent<tilt2>();
        Box("Lerp", null, V(-5, 5, 10), V(1, 1, 1), solid: false).AddComponent<LerpExample>().moving = true;
    }
}
