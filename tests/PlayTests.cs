// One test for each part of the game that a player meets, played through the example's scenes and
// input, then the branches those parts rest on.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test drives shared global state (the GameManager singleton, PlayerPrefs, the scene list
/// and EngineHost's clock), which is why the assembly attribute above turns off parallel test runs.
/// </summary>
public class PlayTests
{
    /// <summary>
    /// The singleton is looked up on every use rather than cached, so each test reads whichever
    /// instance Singleton holds at that moment.
    /// </summary>
    static GameManager GM => Singleton<GameManager>.Instance;

    /// <summary>
    /// xUnit builds a new PlayTests for each test, so this runs before every Fact: it loads the
    /// scenes, selects stage 0, sets the ad type and runs one frame so the first scene has started
    /// before any assertion.
    /// </summary>
    public PlayTests()
    {
        Scenes.Load();
        GM.ChangeStage(0);
        GM.m_AdsType = GameManager.AdsType.ClickGame;
        EngineHost.Frame();
    }

    // A command of the example's input, then the frame that follows it.
    static string Do(string line)
    {
        // The text Program.Run returns is passed back so a test can check what the driver
        // reported, as the click-game test does with "nothing to tap".
        string said = Program.Run(line);
        EngineHost.Frame();
        return said;
    }

    /// <summary>
    /// GameObject.Find returns null for a missing object, so Get throws when the path is absent;
    /// use Shown to test whether something exists.
    /// </summary>
    static T Get<T>(string path) => GameObject.Find(path).GetComponent<T>();
    static string Scene => SceneManager.GetActiveScene().name;
    static string Steps => Get<Text>("PressCountTxt").text;
    static bool Shown(string path) => GameObject.Find(path) != null;
    /// <summary>
    /// Reports "none" whenever the MenuMusic source is not playing, so a silent scene and a missing
    /// clip read the same.
    /// </summary>
    static string Music => Get<AudioSource>("MenuMusic").isPlaying ? Get<AudioSource>("MenuMusic").clip.name : "none";
    /// <summary>
    /// Menu buttons are named by number, so Open(2) reads the interactable flag of "S2Btn".
    /// </summary>
    static bool Open(int button) => Get<Button>("S" + button + "Btn").interactable;

    // Stage 0 with its tutorial already seen.
    static void PlayStage(int stage, string start = "startStage")
    {
        // Marking the tutorial as seen keeps the tutorial panel from blocking taps; the tutorial
        // test leaves this unset to see the panel.
        PlayerPrefs.SetString("FirstTimePlay", "true");
        // The helper can start from Start or Menu: after a loss that ended on Start it taps
        // through, and from Menu it goes straight to the stage messages.
        if (Scene == "Start") Do("click StartBtn");
        Do("send StageSelect getStageNo " + stage);
        Do("send StageSelect " + start);
    }

    // Stage 0 lost: a corner tapped three times leaves two zombies at the step limit.
    static void LoseStageZero()
    {
        PlayStage(0);
        for (int i = 0; i < 3; i++) Do("click board_0_0");
        // The lose panel appears after a delay, as the win panel does in the stage test, so 1.5
        // seconds passes before it is checked.
        Do("wait 1.5");
    }

    [Fact]
    public void StartScreenTapOpensTheMenuWithMenuMusic()
    {
        // Menu music is already playing on the Start screen, and the same clip carries on into
        // Menu.
        Assert.Equal("menu music", Music);
        Do("click StartBtn");
        Assert.Equal("Menu", Scene);
        Assert.Equal("menu music", Music);
    }

    [Fact]
    public void EscapeGoesFromGameToMenuToStartThenQuits()
    {
        PlayStage(0);
        Do("key escape");
        Assert.Equal("Menu", Scene);
        Do("key escape");
        Assert.Equal("Start", Scene);
        // The first two escapes change scenes; only escape on Start asks the engine to quit.
        Assert.False(EngineHost.QuitRequested);
        Do("key escape");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void StageMenuLocksPromptsStartsResetsAndUnlocks()
    {
        Do("click StartBtn");
        Assert.True(Open(1));
        Assert.False(Open(2));
        // A locked button shows the "lock" sprite rather than just being disabled.
        Assert.Equal("lock", Get<Image>("S2Btn").sprite.name);
        Do("send StageSelect getStageNo 3");
        Assert.Equal("Play Stage 3?", Get<Text>("StagePrompt").text);
        Do("send StageSelect startStage");
        Assert.Equal("game01", Scene);
        // The prompt and the in-game label count differently: stage number 3 is prompted as "Stage
        // 3" but labelled "Stage 4" once the game01 scene is running.
        Assert.Equal("Stage 4", Get<Text>("SceneNoTxt").text);
        Do("key escape");
        // No new getStageNo is sent, so the hard start uses the number chosen before and loads the
        // game02 scene in hard mode.
        Do("send StageSelect startHardStage");
        Assert.Equal("game02", Scene);
        Assert.True(Get<Scenemanager>("SceneManager").isHardMode);
        Do("key escape");
        Do("send StageSelect allopen");
        Assert.True(Open(60));
        Do("send StageSelect resetStages");
        Assert.False(Open(2));
    }

    [Fact]
    public void StageKeysBelowAndFromTenUnlockTheirNextButtons()
    {
        PlayerPrefs.SetString("game09finished", "true");
        PlayerPrefs.SetString("game10finished", "true");
        Do("click StartBtn");
        // A "gameNNfinished" key opens button NN+2 (game00 opens S2 in the stage test), so game09
        // opens S11 and game10 opens S12, while S10 and S13 stay shut.
        Assert.Equal(new[] { false, true, true, false }, new[] { 10, 11, 12, 13 }.Select(Open));
        // A menu of ten buttons, all finished: the last has no next button to open.
        StageSelect menu = Get<StageSelect>("StageSelect");
        // stagesBtn is private, so reflection swaps in an array of ten null entries for allopen to
        // walk.
        typeof(StageSelect).GetField("stagesBtn", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(menu, new Button[10]);
        menu.allopen();
        Assert.True(Open(10));
    }

    [Fact]
    public void MenuOpensOnTheFurthestClearedPageAndSlides()
    {
        PlayerPrefs.SetString("game29finished", "true");
        Do("click StartBtn");
        // With game29 finished the menu opens on Page3, not Page1.
        Assert.Equal(1, Get<CanvasGroup>("Page3").alpha);
        Assert.Equal(0, Get<CanvasGroup>("Page1").alpha);
        Do("send Slide rightClick");
        Do("send Slide rightClick");
        // Two right slides from Page3 end on Page4 rather than wrapping to Page1, and four left
        // slides from Page4 end on Page1, so sliding stops at both ends.
        Assert.Equal(1, Get<CanvasGroup>("Page4").alpha);
        for (int i = 0; i < 4; i++) Do("send Slide leftClick");
        Assert.Equal(1, Get<CanvasGroup>("Page1").alpha);
        Assert.False(Get<CanvasGroup>("Page3").interactable);
    }

    [Fact]
    public void PlayingAStageFlipsWithEffectsAndWinsOnTheLastStep()
    {
        PlayStage(0);
        // Stage 0 is a 3×3 board of nine tiles.
        Assert.Equal(9, GameObject.Find("Stage").transform.childCount);
        Assert.Equal("Texture/hvz-zombie", Get<SpriteRenderer>("board_1_0/front_image").sprite.name);
        // Tapping corner 0_0 flips its two neighbours, 1_0 and 0_1, and leaves 2 of the 3 steps.
        Do("click board_0_0");
        Assert.Equal("2 Step left", Steps);
        Assert.Equal("Texture/hvz-human", Get<SpriteRenderer>("board_1_0/front_image").sprite.name);
        Assert.True(Shown("board_1_0/effect_A/Hearts") && Shown("board_0_1/effect_A/Hearts"));
        Assert.True(GameObject.Find("Stage").GetComponents<AudioSource>()[1].isPlaying); // the human sound
        Assert.False(Shown("HintBtn"));
        // The Hearts effect lasts under a second.
        Do("wait 1");
        Assert.False(Shown("board_1_0/effect_A/Hearts"));
        // A second tap flips the same tiles back to zombie, which shows the Lights effect and
        // brings up the hint button.
        Do("click board_0_0");
        Assert.True(Shown("board_1_0/effect_B/Lights"));
        Assert.True(Shown("HintBtn"));
        Do("click board_1_1");
        Assert.False(Shown("HintBtn"));
        // The finished key is written as soon as the winning tap lands, before the win panel
        // appears 1.5 seconds later.
        Assert.Equal("true", PlayerPrefs.GetString("game00finished"));
        Do("wait 1.5");
        Assert.True(Shown("WinPanel"));
        Assert.False(Shown("LosePanel"));
        Assert.Equal("win", Get<AudioSource>("GameMusic").oneShot.name);
        // The win panel disables pause.
        Assert.False(Get<Button>("PauseBtn").interactable);
        Do("key escape");
        Assert.True(Open(2));
    }

    [Fact]
    public void ARockIgnoresTapsAndCountsNoStep()
    {
        PlayStage(15);
        // Stage 15 draws its board at 0.8 scale and has a rock at 1_0.
        Assert.Equal(0.8f, GameObject.Find("Stage").transform.localScale.x);
        Assert.Equal("Texture/rock", Get<SpriteRenderer>("board_1_0/front_image").sprite.name);
        Do("click board_1_0");
        // Steps stays empty, so the rock tap counted no step, and neighbour 0_0 is still human.
        Assert.Equal("", Steps);
        Assert.Equal("Texture/hvz-human", Get<SpriteRenderer>("board_0_0/front_image").sprite.name);
    }

    [Fact]
    public void TutorialHoldsTapsUntilItEndsAndIsRememberedAfter()
    {
        Do("click StartBtn");
        Do("send StageSelect getStageNo 0");
        Do("send StageSelect startStage");
        // FirstTimePlay is not set here, so the tutorial panel is up and the tap below is ignored.
        Do("wait 0.1");
        Assert.Equal(1, Get<CanvasGroup>("TutorialPanel").alpha);
        Do("click board_1_1");
        Assert.Equal("", Steps);
        // Both SceneManager and Stage are told the tutorial ended before taps count again.
        Do("send SceneManager endTutorial");
        Do("send Stage endTutorial");
        Do("click board_0_0");
        Assert.Equal("2 Step left", Steps);
        Do("send SceneManager ReplayScene");
        Do("wait 0.1");
        // After a replay the tutorial stays hidden and the first tap counts at once.
        Assert.Equal(0, Get<CanvasGroup>("TutorialPanel").alpha);
        Do("click board_0_0");
        Assert.Equal("2 Step left", Steps);
    }

    [Fact]
    public void PauseStopsTapsAndResumeLetsThemThrough()
    {
        PlayStage(0);
        // The same message both pauses and resumes.
        Do("send Stage paused");
        Do("click board_0_0");
        Assert.Equal("", Steps);
        Do("send Stage paused");
        Do("click board_0_0");
        Assert.Equal("2 Step left", Steps);
    }

    [Fact]
    public void ReplayRestartsTheStageAndHomeReturnsToTheMenu()
    {
        PlayStage(0);
        Do("click board_0_0");
        Do("send SceneManager ReplayScene");
        Assert.Equal("game01", Scene);
        // Replay clears the step count and puts 1_0 back to zombie.
        Assert.Equal("", Steps);
        Assert.Equal("Texture/hvz-zombie", Get<SpriteRenderer>("board_1_0/front_image").sprite.name);
        Do("send SceneManager ReturnHome");
        Assert.Equal("Menu", Scene);
        Do("key escape");
        Assert.Equal("Start", Scene);
    }

    [Fact]
    public void AfterALossEachAdSceneLeadsBackToTheMenu()
    {
        LoseStageZero();
        Assert.True(Shown("LosePanel"));
        Assert.Equal("lose", Get<AudioSource>("GameMusic").oneShot.name);
        Do("key escape");
        // Escape on the lose panel stays in game01.
        Assert.Equal("game01", Scene);

        // The three losses in a row bring up a picture ad, a video ad and the click game in turn,
        // and each must lead back to Menu.
        Do("send SceneManager LoseReturnHome");
        Do("wait 0.1");
        Assert.Equal("none", Music);
        Assert.Equal("Mix_Ads", Get<Animator>("Ads_Pcitrue(Clone)").state);
        Do("send Ads_Pcitrue(Clone) TransToMenu");
        Assert.Equal("Menu", Scene);
        Assert.Equal("menu music", Music);
        Do("key escape");
        Assert.Equal("Start", Scene);

        LoseStageZero();
        Do("send SceneManager LoseReturnHome");
        Do("click Ads_Video(Clone)");
        Assert.Equal("Ads", Scene);
        // The first video click only loads the Ads scene; after OpenClick the next click goes to
        // Menu.
        Do("send Ads_Video(Clone) OpenClick");
        Do("click Ads_Video(Clone)");
        Assert.Equal("Menu", Scene);

        LoseStageZero();
        Do("send SceneManager LoseReturnHome");
        Do("wait 0.1");
        for (int i = 0; i < 40; i++) Do("click Ads_ClickGame(Clone)");
        Assert.True(Get<SpriteRenderer>("Ads_ClickGame(Clone)/Victor").enabled);
        Assert.Equal("muffin4", Get<SpriteRenderer>("Ads_ClickGame(Clone)/Sprite").sprite.name);
        Assert.Equal("ad win music", GameObject.Find("Ads_ClickGame(Clone)").GetComponent<AudioSource>().clip.name);
        Do("click Ads_ClickGame(Clone)");
        // Tap 41 has already been sent, and by tap 42 the driver finds nothing to tap, so a won
        // click game stops taking input before it returns to Menu two seconds later.
        Assert.Equal("nothing to tap at Ads_ClickGame(Clone)", Do("click Ads_ClickGame(Clone)"));
        Do("wait 2");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void NormalVideoLeadsToReplayOrHome()
    {
        PlayStage(0);
        Do("click board_0_0");
        // Replay resets the stage and keeps game music; home switches to Menu with menu music.
        Do("send SceneManager showNormalAds replay");
        Assert.Equal("", Steps);
        Assert.Equal("game music", Music);
        Do("send SceneManager showNormalAds home");
        Assert.Equal("Menu", Scene);
        Assert.Equal("menu music", Music);
    }

    [Fact]
    public void OnlyAFullyWatchedRewardedVideoFinishesTheStage()
    {
        // Advertisement.outcome sets the result of the next rewarded video; each pass starts the
        // stage again from Menu.
        foreach (ShowResult outcome in new[] { ShowResult.Skipped, ShowResult.Failed, ShowResult.Finished })
        {
            Advertisement.outcome = outcome;
            PlayStage(0);
            Do("send SceneManager showRewardedAds");
            Assert.Equal("Menu", Scene);
            Assert.Equal("menu music", Music);
            // Every outcome returns to Menu, but only Finished marks stage 0 done and opens S2.
            Assert.Equal(outcome == ShowResult.Finished, Open(2));
        }
    }

    [Fact]
    public void StartButtonWigglesEveryFourSeconds()
    {
        Transform start = GameObject.Find("StartBtn").transform;
        float most = 0;
        EngineHost.Run(0.5f);
        Assert.Equal(0, start.eulerAngles.z, 3);
        // Up to 3.9 seconds the button stays level, within 0.001 degrees.
        while (Time.time < 3.9f) { EngineHost.Frame(); most = Math.Max(most, Math.Abs(start.eulerAngles.z)); }
        Assert.InRange(most, 0, 0.001f);
        // most carries over from the level phase; a peak of 4 to 8 degrees must come between 3.9
        // and 4.6 seconds, and the button must be level again by then. eulerAngles.z runs from 0
        // to 360, so a tilt below zero would read near 360 and fall outside that range.
        while (Time.time < 4.6f) { EngineHost.Frame(); most = Math.Max(most, start.eulerAngles.z); }
        Assert.InRange(most, 4, 8);
        Assert.Equal(0, start.eulerAngles.z, 3);
    }

    [Fact]
    public void MenuMusicPlaysOnceAndGameMusicInStages()
    {
        PlayStage(0);
        Assert.Equal("game music", Music);
        Do("key escape");
        Do("key escape");
        // Going Game→Menu→Start leaves exactly one MenuMusic root, so the object is not
        // duplicated, and its clip is still game music.
        Assert.Single(EngineHost.Roots, go => go.name == "MenuMusic");
        Assert.Equal("game music", Music);
    }
}
