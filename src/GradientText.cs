using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A slogan of the intro. It shows its sprite and fades it in from transparent over a second.
/// </summary>
public class GradientText : MonoBehaviour
{
    //标语图片
    private Image img;

    private void Awake()
    {
        img = GetComponent<Image>();
    }

    void Update()
    {
        //渐显
        if (img.color.a < 1)
            img.color = new Color(img.color.r, img.color.g, img.color.b, img.color.a + Time.deltaTime);
    }
    //显示标语并从透明开始渐显
    public void InitShowText(Sprite sprite)
    {
        img.sprite = sprite;
        img.color = new Color(img.color.r, img.color.g, img.color.b, 0);
    }
}
