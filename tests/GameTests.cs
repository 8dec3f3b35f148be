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
    // Loads a scene as the Player builds it and runs its first frame.
    static void Load(int scene)
    {
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Host.Frame();
        Host.Frame();
    }

    static EventTrigger Gauge => Manager.Instance.loader.GetComponent<EventTrigger>();

    static Text[] Counters => new[] { Manager.Instance.loader.whiteCount, Manager.Instance.loader.greenCount, Manager.Instance.loader.yellowCount, Manager.Instance.loader.redCount };

    static int TimeLeft => int.Parse(Manager.Instance.countdown.text.text);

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
        Assert.InRange(slogans.childCount, 3, 8);
        for (int i = 0; i < slogans.childCount; i++)
            Assert.Contains(slogans.GetChild(i).GetComponent<Image>().sprite, Menu.Instance.sprites);
        Assert.Equal(1, slogans.GetChild(0).GetComponent<Image>().color.a, 1);
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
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
        Assert.InRange(TimeLeft, 23 + won.plusTimeLength, 24 + won.plusTimeLength);
        Host.Run(1);
        Assert.Equal("0", Manager.Instance.loader.GetComponentInChildren<Text>().text);
        Assert.Equal(0, Manager.Instance.loader.img.fillAmount);
    }
}
