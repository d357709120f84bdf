// The host's part: the scenes Splash, MainMenu and Level, built from the game's classes with the
// names, tags and inspector values that the scripts look up. Sprites are blank.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each builder runs when SceneManager applies a load, so every load of a scene makes its objects
/// afresh.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.Register("Splash", Splash);
        SceneManager.Register("MainMenu", MainMenu);
        SceneManager.Register("Level", Level);
    }

    /// <summary>
    /// Every scene object is made here. Its name is what GameObject.Find and the tests look up, the
    /// tag defaults to Untagged, and only y is given, so x and z start at 0.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", float y = 0f)
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(0f, y, 0f);
        if (parent != null)
            made.transform.parent = parent.transform;
        return made;
    }

    static void Splash()
    {
        GameObject sounds = Make("SoundManager");
        // The order matters because SoundManager.Awake takes the sources by index. MainTheme must
        // come first and GameOver sixth; a missing source throws on the index, and a reordered one
        // binds the wrong sound.
        foreach (string clip in new[] { "MainTheme", "ButtonClick", "PausePopup", "CarrotCollected", "HeadHit", "GameOver" })
            sounds.AddComponent<AudioSource>().clip = clip;
        sounds.AddComponent<SoundManager>();
        sounds.AddComponent<DontDestroyOnLoad2>();
        Make("CMS").AddComponent<ZenvirixCMS>();

        // Loader is an ordinary root, so the next load removes it, while SoundManager and the CMS
        // object stay. The panel and the bar are roots of their own.
        DontDestroyOnLoad loader = Make("Loader").AddComponent<DontDestroyOnLoad>();
        loader.loadingPanel = Make("LoadingPanel");
        loader.loadingBar = Make("LoadingBar");
        loader.loadingBar.AddComponent<Image>();
    }

    /// <summary>
    /// Button.image returns the Image on the same object, so the sprite the tests compare is the
    /// one on this Image.
    /// </summary>
    static GameObject Button(string name)
    {
        GameObject button = Make(name);
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        return button;
    }

    static void MainMenu()
    {
        MusicButton music = Button("MusicButton").AddComponent<MusicButton>();
        music.musicOn = new Sprite { name = "musicOn" };
        music.musicOff = new Sprite { name = "musicOff" };
        SoundButton sound = Button("SoundButton").AddComponent<SoundButton>();
        sound.soundOn = new Sprite { name = "soundOn" };
        sound.soundOff = new Sprite { name = "soundOff" };
        // PlayButton carries RetryButton, and the run and the tests click it to get from MainMenu
        // to Level.
        Make("PlayButton").AddComponent<RetryButton>();
    }

    static void Level()
    {
        // Scripts wake only after the whole builder returns, so LevelManager.Awake finds ScoreText
        // even though ScoreText is made later. ScoreText must still be active at that point for
        // Find to see it.
        Make("LevelManager").AddComponent<LevelManager>();
        MenuManager menuManager = Make("MenuManager").AddComponent<MenuManager>();

        GameObject player = Make("Player", null, "Player");
        player.AddComponent<Collider2D>();
        player.AddComponent<PlayerControls>();
        Make("Body", player).AddComponent<Animator>();
        Make("Head", player).AddComponent<HeadBumpScript>();
        Make("HeadBumpParticle").AddComponent<ParticleSystem>();
        Make("CarrotPickupParticle").AddComponent<ParticleSystem>();

        // The camera is the play view: its trigger is the death zone, and the HUD hangs under it.
        GameObject view = Make("Main Camera");
        view.transform.position = new Vector3(0f, 0f, -10f);
        view.AddComponent<Menu>();
        view.AddComponent<BackgroundMover>();
        CameraTrackPlayer2 track = view.AddComponent<CameraTrackPlayer2>();
        track.player = player.transform;
        track.menuManager = menuManager;
        track.minXAndY = new Vector2(-2f, 0f);
        track.maxXAndY = new Vector2(2f, 1000f);

        // HUD hangs under the camera, so whatever hides the camera's object at game over hides HUD
        // as well.
        GameObject hud = Make("HUD", view);
        hud.AddComponent<Menu>();
        Make("ScoreText", hud).AddComponent<Text>();
        PauseButton pause = Make("PauseButton", hud).AddComponent<PauseButton>();
        pause.menuManager = menuManager;

        GameObject pauseScreen = Make("PauseScreen");
        pauseScreen.AddComponent<Menu>();
        ContinueGameScript resume = pauseScreen.AddComponent<ContinueGameScript>();
        resume.menuManager = menuManager;
        resume.menu = hud;
        // Two objects are named HomeButton, and Find returns the first active one: the pause
        // screen's while paused, the game over screen's after death.
        Make("HomeButton", pauseScreen).AddComponent<HomeButton>();
        pause.menu = pauseScreen;
        // This is deactivated last. Awake is held back during building, and waking skips inactive
        // objects, so the pause screen's scripts wake only when the screen is first shown.
        pauseScreen.SetActive(false);

        GameObject gameOver = Make("GameOverScreen");
        gameOver.AddComponent<Menu>();
        Make("BestScoreText", gameOver).AddComponent<Text>();
        Make("GameOverScoreText", gameOver).AddComponent<Text>();
        Make("RetryButton", gameOver).AddComponent<RetryButton>();
        Make("HomeButton", gameOver).AddComponent<HomeButton>();
        track.menu = gameOver;
        gameOver.SetActive(false);

        for (int i = 0; i < 4; i++)
            Make("Background", null, "Background", i * 20.48f).AddComponent<Collider2D>();

        GameObject carrot = Make("Carrot");
        carrot.AddComponent<Collider2D>();
        carrot.AddComponent<CarrotPickupScript>().points = 1;
        // The template is inactive, so its script never wakes and FindObjectsOfType skips it.
        // Instantiate copies come out active and count as carrots.
        carrot.SetActive(false);
        for (int i = 1; i <= 5; i++)
            Make("CarrotSpawner", null, "Untagged", i * 4f).AddComponent<CarrotSpawnerScript>().carrot = carrot;

        GameObject gate = Make("Gate", null, "Untagged", 12f);
        // There are two point gates worth 5 each under one Gate. The gate test hits one, then
        // expects both gone and GateFrame still there.
        Make("PointGate", gate, "Untagged", 12f).AddComponent<GatePointScript>().points = 5;
        Make("PointGate", gate, "Untagged", 12f).AddComponent<GatePointScript>().points = 5;
        Make("GateFrame", gate, "Untagged", 12f);
        Make("Ground", null, "Ground", 20f).AddComponent<Collider2D>();
    }
}
