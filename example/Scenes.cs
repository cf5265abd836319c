// The example plays the engine's part: it builds what each scene and each Resources path would
// hold (no scene or prefab files), with the fields set the way the scenes set them.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each scene is a builder registered by name; EngineHost runs it when SceneManager.LoadScene names
/// that scene, after the old scene's objects are gone.
/// </summary>
public static class Scenes
{
    // 0: menu music, 1: game music, 2: win, 3: lose, as AudioBox.sound reads them.
    static readonly AudioClip[] sound = Clips("menu music", "game music", "win", "lose");

    // Clears the world and loads the Start scene.
    public static void Load()
    {
        // Reset destroys every root, kept ones too, so a second Load starts from an empty world;
        // builders under the same names are replaced.
        EngineHost.Reset();
        EngineHost.Scene("Start", BuildStart);
        EngineHost.Scene("Menu", BuildMenu);
        EngineHost.Scene("game01", () => BuildGame(false));
        EngineHost.Scene("game02", () => BuildGame(true));
        EngineHost.Scene("Ads", BuildAds);
        // Twelve sprites, each named after its own path: the three pieces and nine bg boards
        // numbered 01 to 09.
        foreach (string path in new[] { "hvz-human", "hvz-zombie", "rock" }
            .Concat(Enumerable.Range(1, 9).Select(i => "bg/棋盤-0" + i)).Select(p => "Texture/" + p))
            EngineHost.Asset(path, new Sprite { name = path });
        // Asset takes each prefab out of the roots, so no frame runs its behaviours, scene loads
        // leave it alone, and only copies made by Instantiate take part.
        EngineHost.Asset("Prefabs/board", BoardPrefab());
        EngineHost.Asset("Evvadex/Prefabs/Ads_ClickGame", ClickGamePrefab());
        EngineHost.Asset("Evvadex/Prefabs/Ads_Pcitrue", PicturePrefab());
        EngineHost.Asset("Evvadex/Prefabs/Ads_Video", VideoPrefab());
        SceneManager.LoadScene("Start");
    }

    static void BuildStart()
    {
        GameObject music = Make("MenuMusic");
        Add<AudioSource>(music);
        Add<AudioBox>(music, "sound", sound);
        Add<back>(Make("Back"));
        // Its BoxCollider2D is what lets a click reach StartBtn; the tap then calls OnMouseDown on
        // each behaviour here that has one.
        GameObject start = Make("StartBtn");
        Add<StartGameMenum>(start);
        Add<BoxCollider2D>(start);
        Add<shake>(start);
    }

    static void BuildMenu()
    {
        var pages = new CanvasGroup[4];
        for (int p = 0; p < 4; p++)
        {
            GameObject page = Make("Page" + (p + 1));
            pages[p] = Add<CanvasGroup>(page);
            for (int i = 1; i <= 15; i++)
            {
                // Page p (from 0) holds S(15p+1)Btn to S(15p+15)Btn, so Page2 holds S16Btn to
                // S30Btn; these buttons have no collider, so click cannot tap them.
                GameObject button = Make("S" + (p * 15 + i) + "Btn", page);
                Add<Button>(button);
                Add<Image>(button, "sprite", new Sprite { name = "stage" });
            }
        }
        Text prompt = Add<Text>(Make("StagePrompt"));
        // stagesBtn gets sixty empty slots; the buttons made above are not put into it here.
        Add<StageSelect>(Make("StageSelect"), "stagePromt", prompt, "lockSprite", new Sprite { name = "lock" },
            "stagesBtn", new Button[60]);
        Add<slide>(Make("Slide"), "pages", pages);
    }

    static void BuildGame(bool hard)
    {
        GameObject music = Make("GameMusic");
        Add<AudioSource>(music);
        Add<AudioBox>(music, "isGameAudioBox", true, "sound", sound);
        Add<Text>(Make("PressCountTxt"));
        Add<Text>(Make("SceneNoTxt"));
        GameObject tutorial = Make("TutorialPanel");
        // The panel stays active but starts hidden: fully transparent, not interactable and not
        // blocking raycasts.
        Add<CanvasGroup>(tutorial, "alpha", 0f, "interactable", false, "blocksRaycasts", false);
        GameObject pause = Make("PauseBtn");
        Add<Button>(pause);
        // WinPanel, LosePanel and HintBtn start inactive, so Find, Show and the frame loop skip
        // them until something activates them.
        Add<Scenemanager>(Make("SceneManager"), "WinPanel", Make("WinPanel", null, false),
            "LosePanel", Make("LosePanel", null, false), "TutorialPanel", tutorial,
            "HintBtn", Make("HintBtn", null, false), "PauseBtn", pause, "isHardMode", hard);
        GameObject stage = Make("Stage");
        Add<game_stage_01>(stage);
        // Two sources in this order, zombie then human, so GetComponent<AudioSource> on Stage
        // gives the zombie one.
        Add<AudioSource>(stage, "clip", new AudioClip { name = "zombie" });
        Add<AudioSource>(stage, "clip", new AudioClip { name = "human" });
    }

    static void BuildAds()
    {
        Make("Main Camera");
        Add<Ads>(Make("Ads"));
    }

    static GameObject BoardPrefab()
    {
        GameObject board = Make("board_0_0");
        Add<board_0_0>(board);
        Add<BoxCollider2D>(board);
        Add<SpriteRenderer>(Make("front_image", board));
        Add<SpriteRenderer>(Make("back_image", board));
        // effect_A and effect_B stay active while their children Hearts and Lights start inactive.
        Make("Hearts", Make("effect_A", board), false);
        Make("Lights", Make("effect_B", board), false);
        return board;
    }

    static GameObject ClickGamePrefab()
    {
        GameObject ad = Make("Ads_ClickGame");
        AudioClip[] music = Clips("ad music", "ad win music");
        // Five sprites, muffin0 to muffin4; ads_BG and the first audio source share the same ad
        // music clip.
        Add<Ads_ClickGame>(ad, "muffin", Enumerable.Range(0, 5).Select(i => new Sprite { name = "muffin" + i }).ToArray(),
            "ads_BG", music);
        Add<AudioSource>(ad, "clip", music[0]);
        Add<AudioSource>(ad, "clip", new AudioClip { name = "ad change" });
        Add<AudioSource>(ad, "clip", new AudioClip { name = "ad click" });
        Add<Animator>(ad);
        Add<BoxCollider2D>(ad);
        Add<SpriteRenderer>(Make("Sprite", ad));
        // Victor's renderer starts disabled, so Show leaves it out until it is enabled.
        Add<SpriteRenderer>(Make("Victor", ad), "sprite", new Sprite { name = "victory" }, "enabled", false);
        return ad;
    }

    static GameObject PicturePrefab()
    {
        GameObject ad = Make("Ads_Pcitrue");
        Add<Ads_Pcitrue>(ad);
        Add<AudioSource>(ad, "clip", new AudioClip { name = "ad picture music" });
        Add<SpriteRenderer>(ad, "sprite", new Sprite { name = "ad picture" });
        Add<Animator>(ad);
        return ad;
    }

    static GameObject VideoPrefab()
    {
        GameObject ad = Make("Ads_Video");
        Add<Ads_Video>(ad);
        Add<AudioSource>(ad, "clip", new AudioClip { name = "ad video music" });
        Add<Animator>(ad);
        Add<BoxCollider2D>(ad);
        return ad;
    }

    /// <summary>
    /// One clip per name, in order, so an index picks its name: sound[2] is the clip named win.
    /// </summary>
    static AudioClip[] Clips(params string[] names) => names.Select(n => new AudioClip { name = n }).ToArray();

    /// <summary>
    /// The constructor puts the object among the roots; a given parent moves it under that parent,
    /// and active false clears only its own flag, which its children then inherit through
    /// activeInHierarchy.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    // Adds a component and sets its fields by name, private ones too, as a scene sets them.
    static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
    {
        T c = go.AddComponent<T>();
        // fields runs as name, value pairs: Add<AudioBox>(music, "sound", sound) sets the sound
        // field. An unknown name makes GetField return null so the call throws, and an odd count
        // runs past the array.
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(c, fields[i + 1]);
        return c;
    }
}
