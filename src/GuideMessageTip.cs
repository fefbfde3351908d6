/*
 * Single-label guide tip that caches its GameObject and Transform like the dialog; the manager
 * positions it and Set writes its text.
 */
using UnityEngine;

public class GuideMessageTip : MonoBehaviour
{
    [SerializeField]
    private UILabel Content;

    [HideInInspector]
    public GameObject cacheGameObj;
    [HideInInspector]
    public Transform cacheTrans;

    void Awake()
    {
        cacheGameObj = this.gameObject;
        cacheTrans = this.transform;
    }

    public void Set(string content)
    {
        Content.text = content;
    }
}
