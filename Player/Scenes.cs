// The host's part: builds the two scenes as the scene files would hold them and wires them as
// the inspector would, with blank placeholder art (named sprites and clips).
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    // Build order: 0 the intro, 1 the game.
    public static void Register()
    {
        // The tuple order sets the build indices that LoadScene(int) uses, and the names are what
        // LoadScene(string) looks up and what GetActiveScene().name reports; a name not listed
        // here gives index -1, so no load happens.
        SceneManager.Register(("Intro", Intro), ("Game", Game));
    }

    /// <summary>
    /// Setting the parent appends the object to the parent's child list, so siblings keep creation
    /// order, which PrintScreen, Shown and the tests' GetChild indexes all depend on. A null parent
    /// makes a root, which Host.Roots picks up.
    /// </summary>
    static GameObject Make(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    static Text Label(string name, Transform parent, string text)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The clip is named after the object, and that is the name the audio log lines print.
    /// AudioSource starts with playOnAwake on, so such a source plays as soon as its scene wakes
    /// unless the caller turns that off, as Game does for the hold sound.
    /// </summary>
    static AudioSource Sound(string name, Transform parent, float length)
    {
        AudioSource source = Make(name, parent).AddComponent<AudioSource>();
        source.clip = new AudioClip { name = name, length = length };
        return source;
    }

    /// <summary>
    /// The slogan template sits under an inactive Prefabs object, so waking and the frame loop skip
    /// it: its GradientText never runs Awake or Update, and the template only serves as the source
    /// for copies.
    /// </summary>
    static void Intro()
    {
        Transform canvas = new GameObject("Canvas").transform;
        GameObject prefabs = Make("Prefabs", canvas);
        prefabs.SetActive(false);
        GameObject slogan = Make("Slogan", prefabs.transform);
        slogan.AddComponent<Image>();
        slogan.AddComponent<GradientText>();
        // The Menu sits on the same object as the five-second intro sound, which plays when the
        // scene wakes.
        Menu menu = Sound("intro", canvas, 5).gameObject.AddComponent<Menu>();
        menu.sprites = new[] { new Sprite { name = "slogan1" }, new Sprite { name = "slogan2" }, new Sprite { name = "slogan3" } };
        menu.prefab = slogan;
        menu.parent = Make("Slogans", canvas).transform;
        menu.InstantiateCount = 8;
    }

    /// <summary>
    /// Host.Build runs this with waking held off, so no Awake runs until every field below is set;
    /// Countdown.Awake, for one, reads startTime and text, which are assigned only after the
    /// component is added.
    /// </summary>
    static void Game()
    {
        Transform canvas = new GameObject("Canvas").transform;
        Manager manager = Make("Manager", canvas).AddComponent<Manager>();
        Make("UIManager", canvas).AddComponent<UIManager>();
        AudioManager audio = Make("AudioManager", canvas).AddComponent<AudioManager>();
        audio.source = Sound("hold", audio.transform, 1);
        // Set before the scene wakes, so the hold sound stays silent until the gauge is pressed,
        // while the 120-second music starts with the scene.
        audio.source.playOnAwake = false;
        audio.bgSource = Sound("music", audio.transform, 120);
        // These two clips belong to no source; AudioManager.Play sends them through
        // bgSource.PlayOneShot.
        audio.clearingAudio = new AudioClip { name = "clearing", length = 3 };
        audio.plusBuffAuido = new AudioClip { name = "landing", length = 1 };

        GameObject prefabs = Make("Prefabs", canvas);
        prefabs.SetActive(false);
        GameObject reward = Make("Reward", prefabs.transform);
        reward.AddComponent<Image>();
        reward.AddComponent<PlusState>();
        reward.GetComponent<RectTransform>().sizeDelta = new Vector2(160, 60);
        Label("Label", reward.transform, "");

        GameObject gauge = Make("Loader", canvas);
        gauge.AddComponent<EventTrigger>();
        Loader loader = gauge.AddComponent<Loader>();
        // Number is the loader's first child and the Loader object has no Text of its own, so
        // GetComponentInChildren<Text> on the loader finds this label.
        Label("Number", gauge.transform, "0");
        loader.img = Make("Gauge", gauge.transform).AddComponent<Image>();
        loader.img.sprite = new Sprite { name = "gauge" };
        // Image defaults to a full fill of 1, so the gauge, and the restart button below, are set
        // to start empty.
        loader.img.fillAmount = 0;
        loader.parent = Make("Rewards", gauge.transform).GetComponent<RectTransform>();
        loader.parent.sizeDelta = new Vector2(600, 400);
        loader.whiteCount = Label("White", gauge.transform, "0000");
        loader.greenCount = Label("Green", gauge.transform, "0000");
        loader.yellowCount = Label("Yellow", gauge.transform, "0000");
        loader.redCount = Label("Red", gauge.transform, "0000");
        loader.buffPrefab = reward;

        Countdown countdown = Make("Countdown", canvas).AddComponent<Countdown>();
        countdown.text = countdown.gameObject.AddComponent<Text>();
        countdown.startTime = 30;
        countdown.buffTime = 10;
        manager.countdown = countdown;

        GameObject panel = Make("Results", canvas);
        panel.AddComponent<Image>();
        SettlementPanel results = panel.AddComponent<SettlementPanel>();
        // The results panel and the loader share this one Show rect.
        results.show = loader.show = Make("Show", panel.transform).GetComponent<RectTransform>();
        results.plusBtn = Make("Hint", panel.transform);
        GameObject totals = Make("Totals", panel.transform);
        // Inactive until something activates it; because waking skips inactive objects,
        // SetActive(true) is what runs the Settlement's Awake.
        totals.SetActive(false);
        Settlement settlement = totals.AddComponent<Settlement>();
        settlement.white = Label("WhiteTotal", totals.transform, "0000");
        settlement.green = Label("GreenTotal", totals.transform, "0000");
        settlement.yellow = Label("YellowTotal", totals.transform, "0000");
        settlement.red = Label("RedTotal", totals.transform, "0000");
        settlement.sunCount = Label("AllTotal", totals.transform, "0000");
        results.Settlement = totals.transform;
        results.button = Make("Restart", panel.transform).AddComponent<Button>();
        Image fill = results.button.gameObject.AddComponent<Image>();
        fill.sprite = new Sprite { name = "button" };
        fill.fillAmount = 0;
        // Icon becomes child 0 and Title child 1 of the button; the tests find them by those
        // indexes, and both start hidden.
        Image icon = Make("Icon", results.button.transform).AddComponent<Image>();
        icon.sprite = new Sprite { name = "restart" };
        icon.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
        icon.enabled = false;
        Label("Title", results.button.transform, "再来一局").enabled = false;
        // Program's click command invokes the first active Button in hierarchy order, and this is
        // the only Button in the scene, so a click reloads the game.
        results.button.onClick.AddListener(manager.ReloadGame);
    }
}
