// The host's part, as the engine would play it: builds the scenes, runs frames, delivers contacts.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Host
{
    /// <summary>
    /// Opaque blue for the blue bucket and its balls; Color is a record struct, so the bucket's
    /// colour and a ball's compare equal by value.
    /// </summary>
    public static readonly Color Blue = new Color(0, 0, 1, 1);

    public class MainMenu
    {
        public GenerateLevelList list;
        public Text stars;
        public ConfigMenuController config;
        public PanelController panel;
    }

    public class Level
    {
        public Bucket red, blue;
        public HUD hud;
        public InGameMenu inGameMenu;
        public FinishLevelMenu finishMenu;
        public CameraController cameraController;
        public FinishParticles particles;
    }

    /// <summary>A build of the main menu and that many levels, Level0_1 on, with the main menu active.</summary>
    public static void Start(int levels)
    {
        // With levels at 3 the build is MainMenu, Level0_1, Level0_2, Level0_3, so level N sits at
        // build index N, the naming LevelManager.NextLevel relies on.
        SceneManager.scenesInBuild = new[] { "MainMenu" }.Concat(Enumerable.Range(1, levels).Select(i => "Level0_" + i)).ToArray();
        // Loading destroys every object left from before and makes the main menu active; the
        // scene's content comes from BuildMainMenu afterwards.
        SceneManager.LoadScene(0);
    }

    /// <summary>A scene's root is built inactive and woken when the scene is complete.</summary>
    public static GameObject Make(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        // A child keeps its own active flag on and is held back only by its inactive root, so its
        // components get Awake and OnEnable when the root wakes, after their fields are set.
        if (parent)
            go.transform.SetParent(parent, false);
        else
            go.SetActive(false);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component => Make(name, parent).AddComponent<T>();

    /// <summary>
    /// Roots activate in the order given, each one's Awake and OnEnable running before the next
    /// root's; the single frame after that runs Start and a first Update.
    /// </summary>
    static void Wake(params Component[] roots)
    {
        foreach (Component c in roots)
            c.gameObject.SetActive(true);
        Engine.Frame();
    }

    public static MainMenu BuildMainMenu()
    {
        // The button prefab is never passed to Wake, so its own scripts never run and the frame
        // loop skips it; copies made with Instantiate come out active.
        var prefab = Add<LevelLoadButton>("LevelButton");
        prefab.star1 = Make("Star1", prefab.transform).transform;
        prefab.star2 = Make("Star2", prefab.transform).transform;
        prefab.star3 = Make("Star3", prefab.transform).transform;
        prefab.txt = Add<Text>("Label", prefab.transform);
        prefab.gameObject.AddComponent<ButtonClickSound>().audioClip = new AudioClip { name = "click" };

        var menu = new MainMenu { list = Add<GenerateLevelList>("LevelList"), stars = Add<Text>("Stars") };
        menu.list.selectLevelButtonPrefab = prefab;
        menu.stars.gameObject.AddComponent<StarsCounter>();

        menu.panel = Add<PanelController>("ConfigPanel");
        menu.panel.exitButton = Make("Exit", menu.panel.transform);
        menu.config = menu.panel.gameObject.AddComponent<ConfigMenuController>();
        menu.config.noAdButton = Add<Button>("NoAd", menu.panel.transform);
        menu.config.slowdownButton = Add<Button>("Slowdown", menu.panel.transform);
        menu.config.restorePurchases = Add<Button>("RestorePurchases", menu.panel.transform);
        menu.config.openAllButton = Add<Button>("OpenAll", menu.panel.transform);
        menu.config.musicToggle = Add<Toggle>("Music", menu.panel.transform);

        // AdController is made fresh for each build, and its Start, run in Wake's frame, shows the
        // banner unless the store holds a no-ads receipt.
        Wake(menu.list, menu.stars, menu.panel, Add<AdController>("AdController"));
        return menu;
    }

    public static Level BuildLevel()
    {
        var level = new Level { red = BuildBucket("RedBucket", Color.red), blue = BuildBucket("BlueBucket", Blue) };
        level.hud = Add<HUD>("HUD");
        level.hud.gameObject.AddComponent<Canvas>();
        level.inGameMenu = Add<InGameMenu>("InGameMenu");
        level.inGameMenu.gameObject.AddComponent<Canvas>();

        var finish = level.finishMenu = Add<FinishLevelMenu>("FinishMenu");
        // Program polls this Canvas's enabled flag to tell when the finish menu has opened.
        finish.gameObject.AddComponent<Canvas>();
        finish.completeCount = Add<Text>("CompleteCount", finish.transform);
        finish.nextLevelButton = Add<Button>("NextLevel", finish.transform);
        finish.starsAnim = Add<Animator>("Stars", finish.transform);
        finish.slowdownBonusImage = Add<Image>("SlowdownBonus", finish.transform);

        var camera = Add<Camera>("Main Camera");
        // The tag is set while the object is still inactive; Camera.main finds only an active
        // object tagged MainCamera, so it resolves once Wake has run.
        camera.gameObject.tag = "MainCamera";
        camera.gameObject.AddComponent<Animator>();
        level.cameraController = camera.gameObject.AddComponent<CameraController>();

        level.particles = Add<FinishParticles>("FinishParticles");
        Add<ParticleSystem>("Left", level.particles.transform);
        Add<ParticleSystem>("Right", level.particles.transform);

        // LevelManager is woken first, so its Awake puts Time.timeScale back to 1 before any other
        // component of the level wakes.
        Wake(Add<LevelManager>("LevelManager"), level.red, level.blue, level.hud, level.inGameMenu, finish, camera, level.particles);
        return level;
    }

    static Bucket BuildBucket(string name, Color color)
    {
        // The bucket's root stays inactive here; BuildLevel wakes it together with the rest of the
        // level.
        var go = Make(name);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<ParticleSystem>();
        go.AddComponent<AudioSource>();
        go.AddComponent<Collider2D>();
        Add<TextMesh>("Counter", go.transform);
        var bucket = go.AddComponent<Bucket>();
        bucket.color = color;
        bucket.numberOfBalls = 3;
        bucket.onBallCollider = new AudioClip { name = "ball" };
        bucket.fullBucket = new AudioClip { name = "full" };
        bucket.fullStaredBucket = new AudioClip { name = "fullStared" };
        return bucket;
    }

    /// <summary>A ball, tagged Ball, dropped onto the target's collider.</summary>
    public static Collider2D Drop(Component target, Color color, bool star)
    {
        var ball = Add<Ball>("Ball");
        ball.gameObject.tag = "Ball";
        ball.color = color;
        ball.Stared = star;
        var collider = ball.gameObject.AddComponent<Collider2D>();
        // The ball wakes here, but no frame runs before the contact, so the contact arrives before
        // any Start or Update of the ball.
        ball.gameObject.SetActive(true);
        // The target must carry a Collider2D, as each bucket does; the ball's collider is returned
        // so a caller can send it further contacts.
        Contact("OnTriggerEnter2D", collider, target.GetComponent<Collider2D>());
        return collider;
    }

    /// <summary>One ball a star flag, dropped into the bucket.</summary>
    public static void Fill(Bucket bucket, Color color, params bool[] stars)
    {
        // Balls drop one per flag in the order given: Fill(bucket, Color.red, true, true, false)
        // drops two star balls, then a plain one.
        foreach (bool star in stars)
            Drop(bucket, color, star);
    }

    /// <summary>A physics contact, as the engine sends it: to both objects, each told of the other.</summary>
    public static void Contact(string message, Collider2D a, Collider2D b)
    {
        // a hears of b first, then b of a, and SendMessage reaches every component on each object.
        a.gameObject.SendMessage(message, b);
        b.gameObject.SendMessage(message, a);
    }

    public static void Click(Button button)
    {
        // A button that is not interactable ignores the click, as a UI button would.
        if (button.interactable)
            button.onClick.Invoke();
    }
}
