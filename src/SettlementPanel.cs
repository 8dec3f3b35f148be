/*
 * Plays the results screen sequence. The panel waits off-screen to the left until Manager.GameOver
 * sets isStartRectMove, then eases in while its background colour animates. Once it is in place,
 * CreateListItem replays every reward Loader recorded into show. ToggleDisplay then hides those
 * copies, opens the Settlement counters, and runs the button reveal, the counter animation and the
 * cleanup of show side by side.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettlementPanel : MonoBehaviour
{
    //重开按钮
    public Button button;
    //提示条
    public GameObject plusBtn;
    //背景
    public Image img;
    //结算面板
    public Transform Settlement;
    //对应Loader的预制体面板
    public Transform show;

    private RectTransform rect; 
    //标志位
    public bool isStartRectMove;
    //背景颜色渐变的标志位
    private bool isUpLerp;
    //背景颜色的原始值
    float colorFlagValue;
    //背景APlhe透明度的值
    float colorAValue;
    void Awake()
    {
        //关闭重开按钮、背景、初始化
        button.gameObject.SetActive(false);
        rect = GetComponent<RectTransform>();
        img = GetComponent<Image>();
        // Starts one screen width to the left; the slide ends when x rises above -1.
        rect.anchoredPosition = new Vector2(-Screen.width, rect.anchoredPosition.y);
        colorAValue = 0;
        // colorFlagValue swings between 60 and 90 in ChangedColor, starting upward.
        colorFlagValue = 60;
        isUpLerp = true;
        isStartRectMove = false;
    }
    // Start is called before the first frame update
    void Start()
    {
        //将该预制体赋值给Manger
        Manager.Instance.settlement = this;
    }
    // Update is called once per frame
    void Update()
    {
        //控制背景滑入
        if ((rect.anchoredPosition.x > -1))
            return;
        if (isStartRectMove == true)
        {
            if (rect.anchoredPosition.x < -1)
            {
                ChangedColor();
                // Each frame removes the fraction 2*deltaTime of the remaining distance, an
                // ease-out: at 60 fps x goes from -1920 to -1856, then about -1794.
                rect.anchoredPosition = new Vector2(rect.anchoredPosition.x - (rect.anchoredPosition.x)* Time.deltaTime*2, rect.anchoredPosition.y);
            }
        }
        //启动动效
        if (rect.anchoredPosition.x >= -1)
        {
            // This runs in the frame the slide passes -1; from the next frame the early return
            // above stops Update, so the replay starts once.
            StartCoroutine(CreateListItem());
        }
    }

    //还原list中的预制体，遍历list
    IEnumerator CreateListItem()
    {
        // Clearing isShake stops replayed PlusState copies from vibrating the device.
        Manager.Instance.isShake = false;
        yield return new WaitForEndOfFrame();
        foreach (var item in Manager.Instance.loader.list)
        {
            Manager.Instance.loader.CreatePrefab(item);
            // One stored item every 0.1 s, so 20 rewards take 2 s plus the 1 s pause below.
            yield return new WaitForSeconds(0.1f);
        }
        //自动切换到下一个UI面板
        yield return new WaitForSeconds(1f);
        ToggleDisplay();
    }

    //下一个道具面板
    public void ToggleDisplay()
    {
        //关闭道具显示
        show.gameObject.SetActive(false);
        //打开结算面板
        Settlement.gameObject.SetActive(true);
        //初始化各个组件，以及开启结算动画
        StartCoroutine(CloseChilds());
        // These three coroutines run concurrently on this object.
        StartCoroutine(ToggleDisplayButton());
        StartCoroutine(Settlement.GetComponent<Settlement>().NumberPlus());

    }

    //自动显示并弹出重开按钮
    IEnumerator ToggleDisplayButton()
    {
        //打开重开按钮
        button.gameObject.SetActive(true);
        //关闭提示条
        plusBtn.SetActive(false);

        //填充按钮
        Image temImg = button.gameObject.GetComponent<Image>();
        // Fill rises by twice the elapsed time per step, so the button fills in about half a
        // second.
        while (temImg.fillAmount < 1)
        {
            temImg.fillAmount += Time.deltaTime * 2;
            yield return new WaitForSeconds(Time.deltaTime);
        }

        //填充完成后显示图片并做缩放动画
        button.transform.GetChild(0).GetComponent<Image>().enabled = true;
        RectTransform imgRect = button.transform.GetChild(0) as RectTransform;
        Vector2 CriticalValue = imgRect.sizeDelta;
        // The first child image starts at double size, and ImageDithering shrinks it back to
        // CriticalValue.
        imgRect.sizeDelta *= 2;
        bool isOver = false;
        do
        {
            isOver = PlusState.ImageDithering(imgRect, CriticalValue);
            yield return new WaitForSeconds(Time.deltaTime);
        } while (isOver == false);
        //显示标题
        yield return new WaitForSeconds(Time.deltaTime);
        // Needs the button's second child to carry a Text component.
        button.transform.GetChild(1).GetComponent<Text>().enabled = true;
    }
    //删除所有预制体，以提高性能
    IEnumerator CloseChilds()
    {
        yield return new WaitForEndOfFrame();
        // Children are destroyed from the last index down, one per fixed update.
        for (int i = show.childCount - 1; i >= 0; i--)
        {
            Destroy(show.GetChild(i).gameObject);
            yield return new WaitForFixedUpdate();
        }
    }

    //颜色更改动画
    void ChangedColor()
    {
        if(isUpLerp == true)
        {
            colorFlagValue += Time.deltaTime;
        }
        else
        {
            colorFlagValue -= Time.deltaTime;
        }
        // The value moves one unit per second and reverses at 90 and 60.
        if(colorFlagValue >= 90)
        {
            isUpLerp = false;
        }
        else if(colorFlagValue <= 60)
        {
            isUpLerp = true;
        }
        // Alpha grows by the elapsed time on every call while the panel is sliding in.
        img.color = new Color(colorFlagValue , colorFlagValue , colorFlagValue, colorAValue += Time.deltaTime);  
    }
}
