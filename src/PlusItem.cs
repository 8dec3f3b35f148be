/*
 * Rolls one reward when constructed. A weighted random level from 0 to 3 picks the colour, label,
 * time bonus and speed increase, and only level 3 marks it as a buff. Fields are public and set
 * once in the constructor. PlusState creates one per spawned prefab, and Loader keeps them for the
 * results screen.
 */
using UnityEngine;

public class PlusItem
{
    //显示的字符串，也是预制体默认的字符串提示
    public string ShowDes;
    //所属等级
    public int LV;
    //触发到的颜色
    public Color Color;
    //可添加的时间
    public int plusTimeLength;
    //速度，越高越难
    public float plusSpeed;
    //触发的加时器模式
    public bool isBuffPlus;
    public PlusItem()
    {
        RandomProperties();
    }
    //根据概率生成随机数并且分配属性
    private void RandomProperties()
    {
        //判断所属等级
        LV = RandomLV();
        //根据当前等级触发到颜色
        Color = SetColorByLV(LV);
        //根据等级添加不同属性的字符串
        ShowDes = SetShowDesByLV(LV);
        //随机给可加时间、速度、增益分配属性
        switch (LV)
        {
            case 0:
                //白色
                plusTimeLength = 1;
                plusSpeed = 0;
                break;
            case 1:
                //绿色
                plusTimeLength = 5;
                plusSpeed = 0.0003f;
                break;
            case 2:
                //黄色
                plusTimeLength = 10;
                plusSpeed = 0.0006f;
                break;
            case 3:
                //红色
                plusTimeLength = 100;
                plusSpeed = 0.03f;
                break;
            default:
                break;
        }
        //增益判断
        isBuffPlus = LV == 3 ? true : false;
    }

    //生成随机等级，根据权值随机
    public int RandomLV()
    {
        //生成称了加权的随机数
        int n = 0;
        // Ten rolls, each a 1-in-10 chance since Random.Range(0, 10) returns 0 to 9; n counts the
        // hits, so it is binomial with mean 1.
        for (int i = 0; i < 10; i++)
        {
            if (Random.Range(0, 10) == 8)
            {
                n++;
            }
        }
        //轨道n的权值然后分配等级
        switch (n)
        {
            // Mapping hits to levels gives roughly 74% level 0 (0 or 1 hit), 19% level 1 (2 hits),
            // 7% level 2 (3 or 4 hits) and under 0.2% level 3 (5 or more).
            case 0:
            case 1:
                n = 0;
                break;
            case 2:
                n = 1;
                break;
            case 3:
            case 4:
                n = 2;
                break;
            default:
                n = 3;
                break;
        }
        return n;
    }

    //根据等级分配颜色
    Color SetColorByLV(int lv)
    {
        switch (lv)
        {
            case 0:
                return Color.white;
            case 1:
                return Color.green;
            case 2:
                return Color.yellow;
            case 3:
                return Color.red;
            default:
                return Color.black;
        }
    }
    //随机到的等级所显示的字符串
    string SetShowDesByLV(int lv)
    {
        switch (lv)
        {
            case 0:
                return "非酋大礼包";
            case 1:
                return "惊喜大礼包";
            case 2:
                return "狂欢大礼包";
            case 3:
                return "欧皇大礼包"; 
            default:
                break;
        }
        return "神秘大礼包";
    }
}
