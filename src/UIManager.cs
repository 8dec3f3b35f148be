/*
 * Keeps a static reference, reachable through Instance, to the UIManager set in Awake; Start and
 * Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager _instance;

    public static UIManager Instance { 
        get{
            return _instance; 
        }
        set{
            _instance = value;
        }
    }

    void Awake()
    {
        _instance = this;
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
