/*
 * Drives both scenes through the frame loop and checks the intro, the gauge, the countdown, the
 * results screen, restart, the buff and the reward tiers. Load registers the scenes, requests one
 * and runs two frames, so each test starts from a freshly built scene whose Start methods have
 * run. Time moves only through Host.Frame at 1/60 s a frame, and presses go straight to the
 * gauge's EventTrigger, so every duration becomes an exact number of frames. The tests reach the
 * game through the static Manager, Menu and AudioManager instances.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The game's singletons are static, so its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // Loads a scene as the Player builds it: the frame that loads it, then its first frame.
    static void Load(int scene)
    {
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Host.Frame();
        Host.Frame();
    }

    /// <summary>
    /// The EventTrigger sits on the same object as the Loader, where the Game scene adds both.
    /// </summary>
    static EventTrigger Gauge => Manager.Instance.loader.GetComponent<EventTrigger>();

    /// <summary>
    /// Ordered white, green, yellow, red, so a reward's LV indexes its counter.
    /// </summary>
    static Text[] Counters => new[] { Manager.Instance.loader.whiteCount, Manager.Instance.loader.greenCount, Manager.Instance.loader.yellowCount, Manager.Instance.loader.redCount };

    /// <summary>
    /// The countdown shows the integer part of the seconds left, e.g. 23.98 shows as 23.
    /// </summary>
    static int TimeLeft => int.Parse(Manager.Instance.countdown.text.text);

    // Runs frames until done, for at most ten minutes of game time.
    static void RunUntil(Func<bool> done)
    {
        // 36000 frames at 60 a second are the ten minutes.
        for (int i = 0; i < 36000 && !done(); i++)
            Host.Frame();
    }

    // Wins about twenty rewards quickly, then plays on until the time runs out.
    static void PlayRound()
    {
        Load(1);
        Manager.Instance.loader.speed = 10;
        Hold(2.5f);
        RunUntil(() => Manager.Instance.state == Manager.GameState.GameOver);
    }

    static void Hold(float seconds)
    {
        Gauge.OnPointerDown(new BaseEventData());
        Host.Run(seconds);
        Gauge.OnPointerUp(new BaseEventData());
    }

    [Fact]
    public void IntroShowsSlogansThenLoadsTheGame()
    {
        Load(0);
        Host.Run(4);
        Transform slogans = Menu.Instance.parent;
        // Eight is the InstantiateCount the scene sets; at least three slogans are expected by 4
        // s.
        Assert.InRange(slogans.childCount, 3, 8);
        for (int i = 0; i < slogans.childCount; i++)
            Assert.Contains(slogans.GetChild(i).GetComponent<Image>().sprite, Menu.Instance.sprites);
        // The fade adds deltaTime to alpha each frame, so it reaches 1 after 60 frames; the value
        // is compared to one decimal place.
        Assert.Equal(1, slogans.GetChild(0).GetComponent<Image>().color.a, 1);
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        // By 5.1 s in, past the length of the five-second intro sound, the game scene is expected
        // to be loaded.
        Host.Run(1.1f);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HoldingTheGaugeWinsARewardAndReleaseDrainsIt()
    {
        Load(1);
        Hold(6);
        PlusItem won = Assert.Single(Manager.Instance.loader.list);
        Assert.Equal("0001", Counters[won.LV].text);
        Assert.Equal(3, Counters.Count(c => c.text == "0000"));
        // The countdown starts at 30 and has run 361 frames, one in Load and 360 in the hold: 30 -
        // 361/60 ≈ 23.98, shown as 23, plus the whole seconds the reward adds.
        Assert.Equal(23 + won.plusTimeLength, TimeLeft);
        Host.Run(1);
        // The loader object has no Text, so this finds its first child, the Number label.
        Assert.Equal("0", Manager.Instance.loader.GetComponentInChildren<Text>().text);
        Assert.Equal(0, Manager.Instance.loader.img.fillAmount);
    }

    [Fact]
    public void CountdownRunsOutIntoGameOver()
    {
        Load(1);
        // The audio and vibration stubs print to the console, so redirecting it records every
        // sound played.
        var speaker = new System.IO.StringWriter();
        Console.SetOut(speaker);
        // 29 s plus the 5 s below runs past the 30-second start.
        Host.Run(29);
        Gauge.OnPointerDown(new BaseEventData());
        Assert.True(AudioManager.Instance.source.isPlaying);
        Host.Run(5);
        Assert.Equal(Manager.GameState.GameOver, Manager.Instance.state);
        Assert.Equal(0, TimeLeft);
        Assert.False(AudioManager.Instance.bgSource.isPlaying);
        Assert.False(AudioManager.Instance.source.isPlaying);
        // The settlement sound must play exactly once, even though the game stays over for many
        // frames.
        Assert.Single(speaker.ToString().Split('\n'), l => l == "[audio] play clearing");
        Assert.InRange(Manager.Instance.settlement.GetComponent<RectTransform>().anchoredPosition.x, -1, 0);
    }

    [Fact]
    public void ResultsCountTheTotalsAndShowTheRestartButton()
    {
        PlayRound();
        Transform button = Manager.Instance.settlement.button.transform;
        // Child 1 of the restart button is the Title label and child 0 the Icon, in the order
        // Scenes adds them.
        RunUntil(() => button.GetChild(1).GetComponent<Text>().enabled);
        Host.Run(1);
        Settlement totals = Manager.Instance.settlement.Settlement.GetComponent<Settlement>();
        Assert.Equal(Counters.Select(c => c.text), new[] { totals.white.text, totals.green.text, totals.yellow.text, totals.red.text });
        // D4 pads the count to four digits, e.g. 21 becomes 0021, as the totals show.
        Assert.Equal(Manager.Instance.loader.list.Count.ToString("D4"), totals.sunCount.text);
        Assert.Equal(Counters.Sum(c => int.Parse(c.text)), Manager.Instance.loader.list.Count);
        Assert.True(button.GetComponent<Image>().fillAmount >= 1);
        Assert.True(button.GetChild(0).GetComponent<Image>().enabled);
    }

    [Fact]
    public void ResultsReplayTheRewardsWon()
    {
        PlayRound();
        Transform show = Manager.Instance.settlement.show;
        RunUntil(() => show.childCount == Manager.Instance.loader.list.Count);
        Assert.Equal(Manager.Instance.loader.list.Select(item => item.ShowDes),
            Enumerable.Range(0, show.childCount).Select(i => show.GetChild(i).GetComponentInChildren<Text>().text));
    }

    [Fact]
    public void RestartLoadsTheGameAfresh()
    {
        PlayRound();
        Button button = Manager.Instance.settlement.button;
        RunUntil(() => button.gameObject.activeInHierarchy);
        Countdown old = Manager.Instance.countdown;
        button.onClick.Invoke();
        // The click only requests a load; the first frame builds the new scene and the second runs
        // its Start and first Update.
        Host.Frame();
        Host.Frame();
        Assert.Equal(Manager.GameState.GamePlaying, Manager.Instance.state);
        Assert.All(Counters, c => Assert.Equal("0000", c.text));
        Assert.NotSame(old, Manager.Instance.countdown);
        // The new countdown has run one frame: 30 - 1/60 ≈ 29.98, shown as 29.
        Assert.Equal(29, TimeLeft);
    }

    [Fact]
    public void BuffIsGrantedRefreshedKeptAndEnds()
    {
        Load(1);
        Manager manager = Manager.Instance;
        manager.AutoSetState(false);
        Assert.False(manager.buffState);
        manager.AutoSetState(true);
        Assert.True(manager.buffState);
        // With buffTime 10, a refresh at 6 s would run the buff until 16 s, so it is expected to
        // be still on at 12 s and off by 16.5 s.
        Host.Run(6);
        manager.AutoSetState(true);
        Host.Run(6);
        manager.AutoSetState(false);
        Assert.True(manager.buffState);
        Host.Run(4.5f);
        Assert.False(manager.buffState);

        manager.AutoSetState(true);
        int before = TimeLeft;
        Hold(6);
        PlusItem won = Assert.Single(manager.loader.list);
        // The hold takes six seconds off, and while the buff is on the reward's time is expected
        // to count twice, e.g. a 5 s reward adds 10.
        Assert.Equal(before - 6 + 2 * won.plusTimeLength, TimeLeft);
    }

    [Fact]
    public void GaugeRulesAndTheRewardArea()
    {
        Load(1);
        Loader loader = Manager.Instance.loader;
        Manager.Instance.state = Manager.GameState.GamePause;
        Gauge.OnPointerDown(new BaseEventData());
        Assert.False(AudioManager.Instance.source.isPlaying);
        Gauge.OnPointerUp(new BaseEventData());
        Manager.Instance.state = Manager.GameState.GamePlaying;

        Hold(2.5f);
        // After release the fill should drop from about a quarter at 0.25 s to empty by 0.55 s.
        Host.Run(0.25f);
        Assert.InRange(loader.img.fillAmount, 0.2f, 0.3f);
        Host.Run(0.3f);
        Assert.Equal(0, loader.img.fillAmount);

        loader.speed = loader.maxSpeed = 10;
        Hold(5);
        // With maxSpeed also 10, the speed should stay at 10 through the hold.
        Assert.Equal(10, loader.speed);
        Assert.True(loader.list.Count > 20);
        // More than 20 rewards are won, yet the reward area should hold at most ten of them at
        // once.
        Assert.InRange(loader.parent.childCount, 1, 10);
    }

    [Fact]
    public void PlusItemTiersCarryTheirProperties()
    {
        var tiers = new[]
        {
            (Color.white, "非酋大礼包", 1, 0f, false),
            (Color.green, "惊喜大礼包", 5, 0.0003f, false),
            (Color.yellow, "狂欢大礼包", 10, 0.0006f, false),
            (Color.red, "欧皇大礼包", 100, 0.03f, true),
        };
        var seen = new bool[4];
        // 20000 draws are enough for the rare tiers to appear, and each draw's properties must
        // match its tier's row.
        for (int i = 0; i < 20000; i++)
        {
            PlusItem item = new PlusItem();
            seen[item.LV] = true;
            Assert.Equal(tiers[item.LV], (item.Color, item.ShowDes, item.plusTimeLength, item.plusSpeed, item.isBuffPlus));
        }
        Assert.All(seen, Assert.True);
    }
}
