/*
 * Component on each reward prefab. Awake rolls a fresh PlusItem, remembers the rect's original
 * size and enlarges it by 1.2. Update then shrinks it back over a few frames, ending with a shake,
 * a sound and, if Manager.isShake is set, a phone vibration. Loader calls InitSetBuffUI right
 * after instantiating to place, colour and label it, from either its own item or a stored one for
 * the results replay. The static helpers give other UI elements the same grow-then-shrink effect.
 */
using UnityEngine;
using UnityEngine.UI;

//增时预制体
public class PlusState : MonoBehaviour
{
    //item就是触发的对应组件数据
    public PlusItem item;
    //状态图片
    private Image img;
    //对应提示字符串
    private Text text;

    private RectTransform rect;
    //rect偏移得值
    private Vector2 rectOffset;
    //初始化RectSizeDelta得值
    private Vector2 sizeDelta;

    private void Awake()
    {
        img = GetComponent<Image>();
        rect = GetComponent<RectTransform>();
        text = GetComponentInChildren<Text>();
        //自动生成item并且随机添加参数
        item = new PlusItem();
        // The original size must be captured before InitSetRectInfo enlarges the rect, because
        // Update and RandomPosition treat it as the target size.
        sizeDelta = rect.sizeDelta;
        InitSetRectInfo(rect);
    }



    //更改图片RectTransform大小
    public static Vector2 InitSetRectInfo(RectTransform rt ,float coefficient = 1.2f)
    {
        //返回原来图片的差值，之后在调用共生性这个差值，以满足差值跳动的效果
        Vector2 result = new Vector2(rt.sizeDelta.x* coefficient, rt.sizeDelta.y* coefficient) - rt.sizeDelta;
        // The result is the growth: 100x40 at 1.2 becomes 120x48 and returns (20,8); Awake does
        // not use it.
        rt.sizeDelta = new Vector2(rt.sizeDelta.x * coefficient, rt.sizeDelta.y * coefficient);
        return result;
    }

    //用DeltaX,的Y轴大小与原来大小不一致的进行减法运算，直至RecttransformSizeDelta大小等于yuan大小为止，实现UI放大缩小的效果
    public static bool ImageDithering(RectTransform rt,Vector2 CriticalValue)
    {
        bool result = false;
        if(Manager.IsVector2NotGreaterThanVector2(rt.sizeDelta , CriticalValue) ==false)
        {
            // The shrink rate is ten times CriticalValue per second, so an element at double size
            // needs about a tenth of a second.
            rt.sizeDelta -= CriticalValue * Time.deltaTime * 10;
        }
        if (Manager.IsVector2NotGreaterThanVector2(rt.sizeDelta, CriticalValue) == true)
        {
            // Snapping to the target ends the effect. The sound plays on every call that finds the
            // size at or below the target, so callers stop calling once this returns true.
            rt.sizeDelta = CriticalValue;
            AudioManager.Instance.Play(AudioManager.Instance.plusBuffAuido);
            result = true;
        }
        return result;
    }

    void Update()
    {
        // Once back at the original size Update does nothing more, so the finishing effects run
        // only once.
        if(Manager.IsVector2NotGreaterThanVector2(rect.sizeDelta , sizeDelta) == true)
        {
            return;
        }
        if (Manager.IsVector2NotGreaterThanVector2(rect.sizeDelta, sizeDelta) == false)
        {
            // At 60 frames per second, a 100x40 rect enlarged to 120x48 loses about 16.7x6.7 per
            // frame and is snapped back on the second frame.
            rect.sizeDelta -= sizeDelta * Time.deltaTime * 10;
        }
        if(Manager.IsVector2NotGreaterThanVector2(rect.sizeDelta, sizeDelta) == true)
        {
            rect.sizeDelta = sizeDelta;
            StartCoroutine(Manager.Picture2DShake(rect, 5));
            AudioManager.Instance.Play(AudioManager.Instance.plusBuffAuido);
            if (Manager.Instance.isShake == true)
            {
                // Replayed copies on the results screen skip this because CreateListItem clears
                // isShake first.
                Handheld.Vibrate();
            }
            
        }
    }

    //Buff在周围随机生成
    public int InitSetBuffUI(float X,float Y)
    {
        RandomPosition(X,Y);
        text.text = item.ShowDes;
        img.color = item.Color;
        return item.LV;
    }
    //展示用
    public int InitSetBuffUI(float X, float Y,PlusItem tempItem)
    {
        // Shows tempItem but leaves this object's own rolled item in place; the returned level is
        // tempItem's.
        RandomPosition(X, Y);
        text.text = tempItem.ShowDes;
        img.color = tempItem.Color;
        return tempItem.LV;
    }
    //传进来父节点X、Y大小的1/2值，在这一范围内随机设置该图片的位置
    void RandomPosition(float X, float Y)
    {
        // The range stays half the original width inside ±X, e.g. X 400 and width 100 give x
        // between -350 and 350.
        float tempX = Random.Range(-X + sizeDelta.x / 2, X - sizeDelta.x / 2);
        float tempY = Random.Range(-Y + sizeDelta.y / 2, Y - sizeDelta.y / 2);
        rect.anchoredPosition = new Vector2(tempX, tempY);
    }
}
