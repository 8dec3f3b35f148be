/*
 * Holds the scene-wide game state and acts as the hub other components reach through the static
 * Instance. It keeps references to the settlement panel, Loader and Countdown. Loader reports each
 * reward to AutoSetState, and GameOver stops the sounds and tells the settlement panel to slide
 * in. It also supplies two static helpers: a component-wise vector comparison used to end the
 * shrink animations, and a coroutine that jitters a RectTransform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Manager : MonoBehaviour
{
    //游戏状态
    public enum GameState
    {
        GamePlaying,
        GamePause,
        GameOver,
    }

    public static Manager _instance;
    //游戏状态
    public GameState state;
    //是否有Buff状态
    public bool buffState;
    //结算的面板
    public SettlementPanel settlement;
    //Loader
    public Loader loader;
    //倒计时
    public Countdown countdown;

    //是否震动
    public bool isShake;

    public static Manager Instance { 
        get{
            return _instance; 
        } 
        set{
            _instance = value;
        } 
    }
    void Awake()
    {
        // Set in Awake so components that register themselves in Start, such as Loader and
        // SettlementPanel, find Instance already assigned.
        _instance = this;
        buffState = false;
        state = GameState.GamePlaying;
        isShake = true;
    }

    /// <summary>
    /// Without an active buff, the reward's isBuffState becomes the new state and the buff timer is
    /// reset either way. With a buff active, only another buff reward resets the timer, and a
    /// normal one leaves both untouched.
    /// </summary>
    public void AutoSetState(bool isBuffState)
    {
        //默认本来没有增益状态 这时候我出发加时后如果是buff加时则添加buff
        //如果出了buff则什么改变
        if(buffState == true)
        {
            if(isBuffState == true)
            {
                countdown.ResetBuffTime();
            }
        }
        else
        {
            buffState = isBuffState;
            countdown.ResetBuffTime();
        }
    }
    //重开游戏
    public void ReloadGame()
    {
        //这里直接读取现在当前的场景进行游戏初始化
        SceneManager.LoadScene(SceneManager.GetActiveScene().name); 
    }
    //游戏结算
    public void GameOver()
    {
        // Leaving GamePlaying makes Loader drain its gauge and ignore further presses.
        state = GameState.GameOver;
        AudioManager.Instance.bgSource.Stop();
        AudioManager.Instance.source.Stop();
        AudioManager.Instance.Play(AudioManager.Instance.clearingAudio);
        // SettlementPanel.Update begins sliding the results panel in once this flag is set.
        settlement.isStartRectMove = true;
    }


    //判断v1的各分量是否都不大于v2
    public static bool IsVector2NotGreaterThanVector2( Vector2 v1,Vector2 v2)
    {
        // Equal vectors count as true.
        Vector2 v3 = v1 - v2;
        // Example: (101,40) against (100,60) gives (1,-20) and returns false because x is larger.
        if (v3.x > 0 || v3.y > 0)
            return false;
        return true;
    }
    //震动
    public static IEnumerator Picture2DShake(RectTransform rect, int rangeNumber = 5)
    {
        Vector2 oldPos = rect.anchoredPosition;
        // The resting position is read before the shake and restored when it ends.
        yield return new WaitForEndOfFrame();
        // The do-while moves the rect at least once. Each step places it up to rangeNumber units
        // from oldPos on both axes and waits half a frame's delta, and steps repeat until about
        // half a second of frame time has been summed.
        float timer = 0;
        do
        {
            float x = Random.Range(oldPos.x- rangeNumber, oldPos.x + rangeNumber);
            float y = Random.Range(oldPos.y - rangeNumber, oldPos.y + rangeNumber);
            rect.anchoredPosition = new Vector2(x,y);
            timer += Time.deltaTime ;
            yield return new WaitForSeconds(Time.deltaTime * 0.5f);
        } while (timer <= 0.5f); 
        rect.anchoredPosition = oldPos;
    }
}
