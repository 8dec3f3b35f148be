using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's time left. It runs down while the game is playing and ends the game at zero; while
/// the buff is on, the buff timer runs down too and ends the buff at zero.
/// </summary>
public class Countdown : MonoBehaviour
{
    //剩余秒数的UI显示
    public Text text;
    //开始时的时间
    public float startTime;
    //Buff持续的时间
    public float buffTime;
    //剩余时间
    float timer;
    //Buff剩余时间
    float buffTimer;

    void Awake()
    {
        timer = startTime;
        text.text = ((int)timer).ToString();
    }

    void Update()
    {
        //只在游戏进行中计时
        if (Manager.Instance.state != Manager.GameState.GamePlaying)
            return;
        timer -= Time.deltaTime;
        //Buff计时
        if (Manager.Instance.buffState == true)
        {
            buffTimer -= Time.deltaTime;
            if (buffTimer <= 0)
                Manager.Instance.buffState = false;
        }
        //时间用完后结算
        if (timer <= 0)
        {
            timer = 0;
            Manager.Instance.GameOver();
        }
        text.text = ((int)timer).ToString();
    }
    //增加时间
    public void TimerPlusAdd(int seconds)
    {
        timer += seconds;
    }
    //重置Buff时间
    public void ResetBuffTime()
    {
        buffTimer = buffTime;
    }
}
