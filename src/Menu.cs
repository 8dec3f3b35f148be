/*
 * Runs the opening scene: it spawns InstantiateCount slogan prefabs under parent one at a time
 * with random sprites, and loads build index 1 once its AudioSource clip's length has passed.
 * Spawning and the scene switch run independently, so the switch happens on time even if not every
 * prefab has appeared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    //单例
    public static Menu _instance;

    public static Menu Instance
    {
        get
        {
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }
    //背景的标语
    public Sprite[] sprites;
    //上方预制体
    public GameObject prefab;
    //上方的父节点
    public Transform parent;


    private AudioSource source;

    //批量实例话的初始值
    public int InstantiateCount;

    private void Awake()
    {
        // Needs an AudioSource with a clip on this object, since the clip's length sets the delay
        // before StartGame.
        source = GetComponent<AudioSource>();
        _instance = this;
        //Cor批量创建prefab
        StartCoroutine(InitInstantiate());
        //准备好后跳转场景
        Invoke("StartGame", source.clip.length);
    }

    //在一开始就生成N个预制体，看起来函数形式的背景，也可以在更新中生成，这样就是动态背景
    //但是这样做了之后会经常卡顿，知道统一批量创建好为止
    IEnumerator InitInstantiate()
    {
        yield return new WaitForEndOfFrame();
        // Each spawn waits 0.5 to 1 second, so ten prefabs take roughly 5 to 10 seconds.
        for (int i = 0; i < InstantiateCount; i++)
        {
            yield return new WaitForSeconds(Random.Range(0.5f,1f));
            RandomInstantiate();
        }
    }
    //随机实例
    public void RandomInstantiate()
    {
        // The int overload of Random.Range excludes the upper bound, so n is a valid index into
        // sprites.
        int n = Random.Range(0, sprites.Length);

        GameObject texts = Instantiate(prefab, parent, false);
        //切换图片显示的标语
        texts.GetComponent<GradientText>().InitShowText(sprites[n]);
    }

    /// <summary>
    /// Invoked by name from Awake, so renaming it requires changing that string too.
    /// </summary>
    public void StartGame()
    {
        //这种写法的意思是直接转到第几个场景 在面板预设中添加场景即可
        SceneManager.LoadScene(1);
    }
}
