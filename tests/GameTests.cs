/*
 * Plays the example's scenes frame by frame and checks what the game's scripts leave behind: the
 * loaded scene, labels, PlayerPrefs, log lines and activity calls. Tests drive the game with Load,
 * RunUntil or single frames, button methods, Input.Press and SendMessage. Sound checks rest on log
 * text counted by Plays.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine's state is static: each test starts from a fresh engine and empty PlayerPrefs, and
// plays the example's scenes through the stand-in's frames, keys, clicks and messages.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one. Register only
    /// overwrites entries by name, so repeating it is harmless.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
        Scenes.Register();
    }

    /// <summary>
    /// Each name takes one frame, because a load takes effect at the end of the frame. After
    /// Load("Splash", "Level"), Splash's scripts get Start in the second frame just before Level
    /// replaces them, and Level's scripts have woken but not started.
    /// </summary>
    static void Load(params string[] scenes)
    {
        foreach (string scene in scenes)
        {
            SceneManager.LoadScene(scene);
            Engine.Frame();
        }
    }

    /// <summary>
    /// This stops at the first frame where Time.time reaches the target, overshooting by less than
    /// one 0.02 step. At time scale 0, Time.time never moves and this never returns.
    /// </summary>
    static void RunUntil(float time)
    {
        while (Time.time < time)
            Engine.Frame();
    }

    static GameObject Find(string name) { return GameObject.Find(name); }
    static string Label(string name) { return Find(name).GetComponent<Text>().text; }
    /// <summary>
    /// Counts exact log lines, so there is one count for each Play of that clip.
    /// </summary>
    static int Plays(string clip) { return Debug.lines.Count(l => l == "AudioSource plays " + clip); }
    /// <summary>
    /// Both objects must be active, because Find returns null for inactive ones.
    /// </summary>
    static void Hit(string name, string other) { Find(name).SendMessage("OnTriggerEnter2D", Find(other).GetComponent<Collider2D>()); }
    static PauseButton Pause() { return Find("PauseButton").GetComponent<PauseButton>(); }

    [Fact]
    public void SplashShowsTheBarAfterTheDelayThenLoadsMainMenu()
    {
        Load("Splash");
        DontDestroyOnLoad loader = Find("Loader").GetComponent<DontDestroyOnLoad>();
        Assert.False(loader.loadingBar.activeSelf || loader.loadingPanel.activeSelf);
        // A tenth of a second past the delay, the bar shows partly filled while Splash is still
        // loaded. By twice the delay, MainMenu has loaded.
        RunUntil(loader.delay + 0.1f);
        Assert.True(loader.loadingBar.activeSelf && loader.loadingPanel.activeSelf);
        Assert.InRange(loader.loadingBar.GetComponent<Image>().fillAmount, 0.01f, 0.99f);
        Assert.Equal("Splash", SceneManager.loadedScene);
        RunUntil(2 * loader.delay + 0.1f);
        Assert.Equal("MainMenu", SceneManager.loadedScene);
    }

    [Fact]
    public void SoundManagerAndCmsObjectsSurviveLoads()
    {
        Load("Splash", "MainMenu", "Level");
        Assert.NotNull(Find("SoundManager"));
        Assert.NotNull(Find("ZenvirixCMS"));
        Assert.Null(Find("Loader"));
    }

    [Fact]
    public void MusicButtonPlaysTheThemeAndFlipsIt()
    {
        // This is set before loading so the menu starts with music on. Reset emptied PlayerPrefs,
        // and a missing key reads as 0.
        PlayerPrefs.SetInt("Music", 1);
        Load("Splash", "MainMenu");
        MusicButton music = Find("MusicButton").GetComponent<MusicButton>();
        Image image = Find("MusicButton").GetComponent<Image>();
        Assert.True(SoundManager.mainTheme.isPlaying);
        Assert.Same(music.musicOn, image.sprite);
        music.MusicButtonClicked();
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.Same(music.musicOff, image.sprite);
        Assert.False(SoundManager.mainTheme.isPlaying);
        music.MusicButtonClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Same(music.musicOn, image.sprite);
        Assert.True(SoundManager.mainTheme.isPlaying);
    }

    [Fact]
    public void SoundButtonFlipsSoundWithTheClick()
    {
        Load("Splash", "MainMenu");
        SoundButton sound = Find("SoundButton").GetComponent<SoundButton>();
        Image image = Find("SoundButton").GetComponent<Image>();
        Assert.Same(sound.soundOff, image.sprite);
        sound.SoundButtonClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Same(sound.soundOn, image.sprite);
        sound.SoundButtonClicked();
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Same(sound.soundOff, image.sprite);
        // Both clicks play ButtonClick: the one turning sound on and the one turning it off.
        Assert.Equal(2, Plays("ButtonClick"));
    }

    [Fact]
    public void PlayLoadsTheLevelAtScoreZeroUnpaused()
    {
        Load("Splash", "MainMenu");
        // These are leftovers from an earlier run, which Awake in the new Level must reset.
        LevelManager.score = 7;
        LevelManager.gamePaused = true;
        Find("PlayButton").GetComponent<RetryButton>().RetryButtonClicked();
        Engine.Frame();
        Assert.Equal("Level", SceneManager.loadedScene);
        Assert.Equal(0, LevelManager.score);
        Assert.False(LevelManager.gamePaused);
        Assert.Equal("0", Label("ScoreText"));
    }

    [Fact]
    public void HomeClicksRestoresTimeAndLoadsMainMenu()
    {
        PlayerPrefs.SetInt("Sound", 1);
        Load("Splash", "Level");
        Pause().PauseGame();
        // The pause and the home click give two ButtonClick plays, and time scale is back to 1 at
        // once. The scene change waits for the next frame.
        Find("HomeButton").GetComponent<HomeButton>().HomeButtonClicked();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(2, Plays("ButtonClick"));
        Engine.Frame();
        Assert.Equal("MainMenu", SceneManager.loadedScene);
    }

    [Fact]
    public void CameraFollowsOutsideTheDeadZoneWithinBounds()
    {
        Load("Splash", "Level");
        Transform view = Find("Main Camera").transform, player = Find("Player").transform;
        player.position = new Vector3(0.9f, 0.9f, 0f);
        Engine.Frame();
        Assert.Equal(new Vector3(0f, 0f, -10f), view.position);
        player.position = new Vector3(0f, 5f, 0f);
        Engine.Frame();
        // At y 5, one frame moves the camera only part of the way. After 200 frames toward (50,
        // 5000), it ends clamped at the bounds from Scenes.Level.
        Assert.InRange(view.position.y, 0.1f, 4.9f);
        player.position = new Vector3(50f, 5000f, 0f);
        for (int i = 0; i < 200; i++)
            Engine.Frame();
        Assert.Equal(new Vector3(2f, 1000f, -10f), view.position);
    }

    [Fact]
    public void CameraTrackasPlayerKeepsTheOffsetCaughtInAwake()
    {
        // The builder runs while building holds back Awake, so player is assigned before
        // CameraTrackasPlayer wakes.
        SceneManager.Register("Follow", () =>
        {
            GameObject target = new GameObject("Target");
            GameObject follower = new GameObject("Follower");
            follower.transform.position = new Vector3(3f, 5f, -10f);
            follower.AddComponent<CameraTrackasPlayer>().player = target;
        });
        Load("Follow");
        Find("Target").transform.position = new Vector3(4f, 10f, 0f);
        Engine.Frame();
        // The offset caught at wake is (3, 5, -10) from a target at the origin. After the target
        // moves to (4, 10, 0), y becomes 10 plus 5 while x and z stay, giving (3, 15, -10).
        Assert.Equal(new Vector3(3f, 15f, -10f), Find("Follower").transform.position);
    }

    [Fact]
    public void BackgroundTilesGoUpInSteps()
    {
        Load("Splash", "Level");
        Transform tile = Find("Background").transform;
        // Find picks the first tile, at y 0. The first hit puts it at 81.92, one tile height of
        // 20.48 above the top tile at 61.44. The second hit, with that tile now on top, puts it at
        // 102.40.
        Hit("Main Camera", "Background");
        Assert.Equal(81.92f, tile.position.y, 3);
        Hit("Main Camera", "Background");
        Assert.Equal(102.40f, tile.position.y, 3);
    }

    [Fact]
    public void SpawnersRollFortyPercentWithinTheWidthAndGo()
    {
        // A fixed seed keeps the counts repeatable, and each Level load replaces the carrots and
        // spawners of the last.
        Random.InitState(5);
        int carrots = 0;
        for (int run = 0; run < 100; run++)
        {
            Load("Level");
            CarrotPickupScript[] spawned = Object.FindObjectsOfType<CarrotPickupScript>();
            Assert.All(spawned, c => Assert.InRange(c.transform.position.x, -3.8f, 3.8f));
            carrots += spawned.Length;
        }
        // 100 loads of five spawners give 500 rolls. 40 percent of that is 200, and the range 160
        // to 240 allows for chance; the carrots exist straight after each load frame.
        Assert.InRange(carrots, 160, 240);
        Engine.Frame();
        Assert.Null(Find("CarrotSpawner"));
    }

    [Fact]
    public void CarrotPickupScoresPlaysAndGoes()
    {
        PlayerPrefs.SetInt("Sound", 1);
        // The test relies on seed 1 spawning at least one carrot, since First throws on an empty
        // array.
        Random.InitState(1);
        Load("Splash", "Level");
        CarrotPickupScript carrot = Object.FindObjectsOfType<CarrotPickupScript>().First();
        carrot.gameObject.SendMessage("OnTriggerEnter2D", Find("Player").GetComponent<Collider2D>());
        Assert.Equal(1, LevelManager.score);
        Assert.Equal("1", Label("ScoreText"));
        // The pickup particle is moved onto the carrot before it plays, as the logged position
        // shows.
        Assert.Equal(carrot.transform.position, Find("CarrotPickupParticle").transform.position);
        Assert.Contains("ParticleSystem CarrotPickupParticle plays at " + carrot.transform.position, Debug.lines);
        Assert.Equal(1, Plays("CarrotCollected"));
        Engine.Frame();
        // Assert.Null would check the reference itself, whereas == applies the rule that a
        // destroyed object equals null.
        Assert.True(carrot == null);
    }

    [Fact]
    public void GateScoresAndRemovesOnlyPointGates()
    {
        Load("Splash", "Level");
        // Only the hit gate scores, giving 5, yet after the frame both point gates are gone while
        // GateFrame remains.
        Hit("PointGate", "Player");
        Assert.Equal(5, LevelManager.score);
        Assert.Equal("5", Label("ScoreText"));
        Engine.Frame();
        Assert.Null(Find("PointGate"));
        Assert.NotNull(Find("GateFrame"));
    }

    [Fact]
    public void HeadBumpRegistersOncePerBump()
    {
        PlayerPrefs.SetInt("Sound", 1);
        Load("Splash", "Level");
        PlayerControls controls = Find("Player").GetComponent<PlayerControls>();
        // One frame is needed so the level's scripts have run Start.
        Engine.Frame();
        Hit("Head", "Ground");
        Assert.True(controls.headBumped);
        Assert.Equal(Time.time, controls.headBumpedStartTime);
        Assert.Contains("Animator Body trigger Hit", Debug.lines);
        Assert.Contains(Debug.lines, l => l.StartsWith("ParticleSystem HeadBumpParticle plays"));
        // A second hit while the bump lasts gives no second HeadHit.
        Hit("Head", "Ground");
        Assert.Equal(1, Plays("HeadHit"));
        // Once the 0.5 second bump duration has passed, PlayerControls.Update clears headBumped,
        // so the next hit counts again.
        RunUntil(Time.time + controls.headBumpDuration + 0.05f);
        Assert.False(controls.headBumped);
        Hit("Head", "Ground");
        Assert.Equal(2, Plays("HeadHit"));
    }

    [Fact]
    public void DeathShowsGameOverAndSavesAHigherScore()
    {
        PlayerPrefs.SetInt("Sound", 1);
        PlayerPrefs.SetInt("Music", 1);
        // A best of 3 meets a score of 5: the label shows the old best, 3, while HighScore becomes
        // 5.
        PlayerPrefs.SetInt("HighScore", 3);
        Load("Splash", "MainMenu", "Level");
        LevelManager.score = 5;
        Hit("Main Camera", "Player");
        Assert.NotNull(Find("GameOverScreen"));
        Assert.Null(Find("Main Camera"));
        Assert.Equal("3", Label("BestScoreText"));
        Assert.Equal("5", Label("GameOverScoreText"));
        Assert.Equal(5, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(1, Plays("GameOver"));
        Assert.False(SoundManager.mainTheme.isPlaying);
        // Death asks the activity for interstitial 2, and the player is gone after the next frame.
        Assert.Contains("ShowInterstitial(2)", AndroidJavaObject.calls);
        Engine.Frame();
        Assert.Null(Find("Player"));
    }

    [Fact]
    public void DeathKeepsAHigherBestScore()
    {
        PlayerPrefs.SetInt("HighScore", 3);
        Load("Splash", "Level");
        LevelManager.score = 2;
        Hit("Main Camera", "Player");
        Assert.Equal(3, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void PauseShowsThePauseScreenAndStopsTime()
    {
        Load("Splash", "Level");
        Pause().PauseGame();
        Assert.True(LevelManager.gamePaused);
        Assert.NotNull(Find("PauseScreen"));
        Assert.Null(Find("HUD"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void ResumeShowsThePlayScreenAndRestoresTime()
    {
        Load("Splash", "Level");
        Pause().PauseGame();
        Find("PauseScreen").GetComponent<ContinueGameScript>().UnPauseGame();
        Assert.False(LevelManager.gamePaused);
        Assert.NotNull(Find("HUD"));
        Assert.Null(Find("PauseScreen"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void EscapePausesThenResumesOneStepAFrame()
    {
        Load("Splash", "Level");
        // A pressed key is down during the next frame only, so each press acts once. Update still
        // runs at time scale 0, which lets the second press resume.
        Input.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.True(LevelManager.gamePaused);
        Assert.NotNull(Find("PauseScreen"));
        Assert.Equal(0f, Time.timeScale);
        Input.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.False(LevelManager.gamePaused);
        Assert.NotNull(Find("HUD"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PauseWhenPausedAndResumeWhenNotOnlyClick()
    {
        PlayerPrefs.SetInt("Sound", 1);
        Load("Splash", "Level");
        PauseButton pause = Pause();
        pause.PauseGame();
        ContinueGameScript resume = Find("PauseScreen").GetComponent<ContinueGameScript>();
        // The second pause and the second resume come when the game is already in that state. The
        // expected two PausePopup plays and four ButtonClick plays show that these repeats only
        // click.
        pause.PauseGame();
        Assert.Null(Find("HUD"));
        resume.UnPauseGame();
        resume.UnPauseGame();
        Assert.NotNull(Find("HUD"));
        Assert.Equal(2, Plays("PausePopup"));
        Assert.Equal(4, Plays("ButtonClick"));
    }

    [Fact]
    public void WithSoundOffNoEffectPlays()
    {
        // Sound is never set, so it reads as 0. The carrot, head bump, pause, resume and death
        // then log no AudioSource play at all; seed 1 supplies the carrot.
        Random.InitState(1);
        Load("Splash", "Level");
        Object.FindObjectsOfType<CarrotPickupScript>().First().gameObject.SendMessage("OnTriggerEnter2D", Find("Player").GetComponent<Collider2D>());
        Hit("Head", "Ground");
        Pause().PauseGame();
        Find("PauseScreen").GetComponent<ContinueGameScript>().UnPauseGame();
        Hit("Main Camera", "Player");
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("AudioSource plays"));
    }

    [Fact]
    public void RequestsReachTheActivity()
    {
        Load("Splash");
        // Instance is read after Splash has loaded, once the CMS object exists.
        ZenvirixCMS cms = ZenvirixCMS.Instance;
        cms.IsBannerAvailable(1);
        cms.ShowBanner(1);
        cms.HideBanner();
        cms.IsInterstitialAvailable(2);
        cms.ShowInterstitial(2);
        cms.ShowStartInterstitial(3);
        cms.IsVideoRewardAvailable(5);
        cms.ShowVideoReward(5);
        cms.ShowStickeeAds(4);
        cms.HideStickeeAds(4);
        cms.IsStickeeAdsAvailable(4);
        cms.GetCurrentTimeFromServer();
        cms.GetValueFromServer(10, 83);
        cms.SetOptionIDByButton(11);
        cms.SetFieldIDByButton(84);
        cms.GetValueFromServerByButton();
        cms.IsADreadyForActionForID(6);
        cms.FlurryEvent("Level", "Score", "5");
        // Both ways of asking for a server value end in getValueFromServer with an option id and a
        // field id. FlurryEvent joins its three strings with #.
        Assert.Equal(new[] { "IsBannerAvailable(1)", "ShowBanner(1)", "HideBanner()", "IsInterstitialAvailable(2)",
            "ShowInterstitial(2)", "ShowStartInterstitial(3)", "IsVideoRewardAvailable(5)", "ShowVideoReward(5)",
            "ShowStickeeAds(4)", "HideStickeeAds(4)", "IsStickeeAdsAvailable(4)", "GetCurrentTimeFromServer()",
            "getValueFromServer(10, 83)", "getValueFromServer(11, 84)", "IsADreadyForActionForID(6)",
            "FlurryEvent(Level#Score#5)" }, AndroidJavaObject.calls);
    }

    [Fact]
    public void NativeMessagesSetFlagsAndShowAds()
    {
        Load("Splash");
        GameObject cms = Find("ZenvirixCMS");
        // Both flags are cleared first, so the messages below must set them.
        ZenvirixCMS.CMSinitialized = ZenvirixCMS.bannerReady = false;
        cms.SendMessage("OnCMSReady", "true");
        cms.SendMessage("BannerStatus", "Ready");
        cms.SendMessage("InterstitialStatus", "Ready#3");
        cms.SendMessage("InterstitialStatus", "Ready#3");
        cms.SendMessage("StickeeStatus", "Ready#4");
        cms.SendMessage("VideoRewardStatus", "Ready#5");
        cms.SendMessage("ADstatus", "NotReady#2");
        cms.SendMessage("ReturnedValueFromServer", "42#10#83");
        cms.SendMessage("CurrentTime", "13.12.2026");
        cms.SendMessage("ShowMessage", "hello");
        Assert.True(ZenvirixCMS.CMSinitialized && ZenvirixCMS.bannerReady);
        // Readiness of the banner, interstitial 3 and Stickee ads 4 leads to show calls. The
        // second Ready#3 adds none, and the video, the not-ready ad and the server replies only
        // log.
        Assert.Equal(new[] { "ShowBanner(1)", "ShowStartInterstitial(3)", "ShowStickeeAds(4)" }, AndroidJavaObject.calls);
        Assert.Contains("VIDEO IS READY ID 5", Debug.lines);
        Assert.Contains("Reklama sa ID: 2 nije spremna", Debug.lines);
        Assert.Contains("Procitana vrednost sa servera je: 42 , za optionID: 10 , za fieldID: 83", Debug.lines);
        Assert.Contains("Trenutno vreme na serveru je: 13.12.2026", Debug.lines);
        Assert.Contains("showMessage hello", Debug.lines);
    }

    [Fact]
    public void UnknownNativeWordsAndIdsAreOnlyLogged()
    {
        Load("Splash");
        GameObject cms = Find("ZenvirixCMS");
        ZenvirixCMS.CMSinitialized = true;
        cms.SendMessage("OnCMSReady", "maybe");
        cms.SendMessage("InterstitialStatus", "Ready#1");
        cms.SendMessage("VideoRewardStatus", "Ready#7");
        cms.SendMessage("ReturnedValueFromServer", "42#11#83");
        Assert.True(ZenvirixCMS.CMSinitialized);
        // The ids the messages do not know, interstitial 1, video 7 and option 11, reach no
        // activity call. Two of them log error lines, and the answer maybe does not clear
        // CMSinitialized.
        Assert.Empty(AndroidJavaObject.calls);
        Assert.Contains("Lose prosledjen ID 7 VideoADAlert-u", Debug.lines);
        Assert.Contains("GRESKA. Lose prosledjena option_ID f-ji ReturnedValueFromServer iz Native dela", Debug.lines);
    }

    [Fact]
    public void ValueByButtonBeforeTheIdsAreSetOnlyLogs()
    {
        Load("Splash");
        // No option or field id has been set yet, so nothing reaches the activity and only an
        // error line is logged.
        ZenvirixCMS.Instance.GetValueFromServerByButton();
        Assert.Empty(AndroidJavaObject.calls);
        Assert.Contains("Error Contacting Android!", Debug.lines);
    }
}
