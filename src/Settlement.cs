/*
 * Shows the results counters. NumberPlus reads the four colour counts from Loader's counter texts,
 * then counts each of this panel's texts up from zero to its value in turn, one step per fixed
 * update. It finishes with the total of all four. SettlementPanel.ToggleDisplay starts it after
 * enabling this panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Settlement : MonoBehaviour
{
    //白色总数
    public Text white;
    //绿色总数
    public Text green;
    //黄色总数
    public Text yellow;
    //红色总数
    public Text red;
    //太阳总数
    public Text sunCount;
    private void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Counts come from Loader's displayed four-digit texts, so those must still hold plain
    /// integers when this runs.
    /// </summary>
    public IEnumerator NumberPlus()
    {
        //结算分面板
        yield return new WaitForEndOfFrame();
        //获取Loader面板的数据
        int whiteNum = int.Parse(Manager.Instance.loader.whiteCount.text);
        int greenNum = int.Parse(Manager.Instance.loader.greenCount.text);
        int yellowNum = int.Parse(Manager.Instance.loader.yellowCount.text);
        int redNum = int.Parse(Manager.Instance.loader.redCount.text);
        // sum is the total number of rewards across all tiers.
        int sum = whiteNum + greenNum + yellowNum + redNum;

        //下面的i从0到最终值的赋值动画，遍历条上面的总数
        for (int i = 0;i<=whiteNum; i++)
        {
            // Loops include the final value, so a count of 3 shows 0000 to 0003 over four steps,
            // and each colour starts only after the previous one finishes.
            white.text = i.ToString("D4");
            yield return new WaitForFixedUpdate();
        }
        for (int i = 0; i <= greenNum; i++)
        {
            green.text = i.ToString("D4");
            yield return new WaitForFixedUpdate();
        }
        for (int i = 0; i <= yellowNum; i++)
        {
            yellow.text = i.ToString("D4");
            yield return new WaitForFixedUpdate();
        }
        for (int i = 0; i <= redNum; i++)
        {
            red.text = i.ToString("D4");
            yield return new WaitForFixedUpdate();
        }
        // The total runs last, e.g. 7+2+1+0 counts up to 0010.
        for (int i = 0; i <= sum; i++)
        {
            sunCount.text = i.ToString("D4");
            yield return new WaitForFixedUpdate();
        }

    }
}
