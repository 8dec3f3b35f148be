/*
 * Drives the hold-to-fill gauge of the play scene. While the pointer is held during play, timer
 * climbs toward 1 at the rate speed. Each time it gets there, a PlusState prefab is spawned, its
 * rolled PlusItem is recorded in list, the matching colour counter goes up, Countdown gets extra
 * time and Manager updates the buff state. Releasing the pointer, or the game leaving GamePlaying,
 * drains the gauge back to zero. Manager reaches this instance through its loader field, set in
 * Start, and the results screen later reads list and the counter texts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Loader : MonoBehaviour
{
    //所属预制体
    public GameObject buffPrefab;
    //得分后生产出来的Buff
    public RectTransform parent;
    //周围点击时生产出来的预制体
    public RectTransform show;
    //Buff筛选进度条
    public Image img;
    //白色增益数
    public Text whiteCount;
    //绿色增益数
    public Text greenCount;
    //黄色增益数
    public Text yellowCount;
    //红色增益数
    public Text redCount;
    //数据列表，数据是预制体组件数据，通过改变预制体组件数据的参数而确定出现在UI上的Buff
    public List<PlusItem> list;
    //速度
    public float speed;
    //最大速度
    public float maxSpeed;
    //计时器LV的UI显示
    Text number;
    //计时器
    float timer;
    //计时器开始
    bool isTimeStart;
    //开始计时后渐变的标志
    private bool isNeedToSlowDown;
    //随机出现位置的X轴坐标
    private float X;
    //随机出现位置的Y轴坐标
    private float Y;

    private void Awake()
    {
        // At 0.2 a full gauge from empty takes five seconds of holding; each reward adds its
        // plusSpeed until speed reaches maxSpeed.
        speed = 0.2f;
        maxSpeed = 0.5f;

        isTimeStart = false;
        isNeedToSlowDown = false;
        //初始一些参数
        X = parent.sizeDelta.x / 2;
        // X and Y are half the parent's size, the bounds PlusState.RandomPosition uses for both
        // spawned and replayed rewards; an 800x600 parent gives 400 and 300.
        Y = parent.sizeDelta.y / 2;
        // The first Text found on this object or its children shows the gauge percentage.
        number = GetComponentInChildren<Text>();
        list = new List<PlusItem>();

        // Needs an EventTrigger on the same object; pointer down starts filling and pointer up
        // starts draining.
        EventTrigger trigger = GetComponent<EventTrigger>();
        //按下加时计时器的事件
        EventManager.AddEvent(trigger, OnPointerDown, EventTriggerType.PointerDown);
        //鼠标松开加时计时器的事件
        EventManager.AddEvent(trigger, OnPointerUp, EventTriggerType.PointerUp);
    }
    private void Start()
    {
        Manager.Instance.loader = this; 
    }
    private void Update()
    {
        // Outside GamePlaying an active fill is turned into a drain, so the gauge still empties
        // after game over; with nothing running, Update stops here.
        if(Manager.Instance.state != Manager.GameState.GamePlaying)
        {
            if(isTimeStart == true || isNeedToSlowDown == true)
            {
                isTimeStart = false;
                isNeedToSlowDown = true;
            }
            else
            {
                return;
            }
                
        }

        //根据符合的条件确定是继续增长还是渐变
        if(isTimeStart == true || isNeedToSlowDown == true)
        {
            //按下鼠标
            if(isTimeStart == true)
            {
                // The check runs before the increment, so the reward fires on the frame after
                // timer reaches 1 and the bar shows full for that one frame.
                if(timer>= 1)
                {
                    //一次生产完毕
                    OnAchieveTimerAim();
                    timer = 0;
                }
                timer += Time.deltaTime * speed;
            }
            //松开渐变
            if (isNeedToSlowDown == true)
            {
                // Draining runs at one unit per second whatever speed is, so a full gauge empties
                // in at most a second.
                timer -= Time.deltaTime;
                if(timer <= 0)
                {
                    isNeedToSlowDown = false;
                    timer = 0;
                }
            }
            //显示数值
            img.fillAmount = timer;
            // The percentage is truncated, e.g. a timer of 0.456 shows 45.
            number.text = ((int)(timer * 100)).ToString();
        }
    }

    //生成的一个filterBuff预制体
    public void CreatePrefab(PlusItem item)
    {
        // Replay copy for the results screen, showing the stored item.
        PlusState ps = Instantiate(buffPrefab, show, false).GetComponent<PlusState>();
        ps.InitSetBuffUI(X,Y,item);
        // Destroys the oldest replay copy once the count reaches 50 after adding.
        if(show.childCount >= 50)
            Destroy(show.GetChild(0).gameObject);
    }
    //点满仪器后生成文本并且计算数值
    void OnAchieveTimerAim()
    {
        //动态生成一个预制体
        PlusState ps = Instantiate(buffPrefab, parent, false).GetComponent<PlusState>();
        // Places the prefab and returns the level of the PlusItem it rolled in its own Awake.
        int lv = ps.InitSetBuffUI(X, Y); 
        //复制一个相同的条件数据到list中
        list.Add(ps.item);
        //判断子对象长度，以提出性能
        if (parent.childCount >= 10)
            Destroy(parent.GetChild(0).gameObject);
        // lv is 0 to 3 from PlusItem.RandomLV. Each counter text is parsed, incremented and
        // rewritten as four digits, e.g. 0007 becomes 0008, so the texts must start as plain
        // integers.
        switch (lv)
        {
            //分类之后增加计数
            case 0:
                whiteCount.text = (int.Parse(whiteCount.text) + 1).ToString("D4");
                break;
            case 1:
                greenCount.text = (int.Parse(greenCount.text) + 1).ToString("D4");
                break;
            case 2:
                yellowCount.text = (int.Parse(yellowCount.text) + 1).ToString("D4");
                break;
            case 3:
                redCount.text = (int.Parse(redCount.text) + 1).ToString("D4");
                break;
            default:
                break;
        }
        //在计时器中添加时间
        if (Manager.Instance.buffState == true)
        {
            // buffState is read before AutoSetState runs below, so the red reward that switches
            // the buff on is not doubled itself. With the buff on, a yellow reward adds 20 instead
            // of 10.
            Manager.Instance.countdown.TimerPlusAdd(ps.item.plusTimeLength * 2);
        }
        else
        {
            Manager.Instance.countdown.TimerPlusAdd(ps.item.plusTimeLength);
        }
        // The check happens before adding, so speed can pass maxSpeed once: 0.49 plus a red 0.03
        // gives 0.52, after which nothing more is added.
        speed += speed < maxSpeed ? ps.item.plusSpeed : 0;
        //根据得到的Buff更新增益状态
        Manager.Instance.AutoSetState(ps.item.isBuffPlus);
    }
    //按下后开始加满图片
    public void OnPointerDown(BaseEventData e)
    {
        //判断游戏是否开始游戏
        if (Manager.Instance.state != Manager.GameState.GamePlaying) return;

        // Pressing cancels any drain and resumes filling from the current timer value rather than
        // from zero.
        isTimeStart = true;
        isNeedToSlowDown = false;

        //播放计时器播放音乐
        AudioManager.Instance.source.Play();
    }
    //松开后慢慢减小至等于0
    public void OnPointerUp(BaseEventData e)
    {
        // Release always switches to draining and stops the sound, even when the press was ignored
        // outside play.
        isTimeStart = false;
        isNeedToSlowDown = true;
        //停止播放音乐
        AudioManager.Instance.source.Stop();
    }


}
