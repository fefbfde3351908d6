/*
 * Guide dialog view: Awake caches its GameObject and Transform so the guide manager can move and
 * toggle it, and Set fills the title and content labels.
 */
using UnityEngine;

public class GuideMessageDialog : MonoBehaviour
{
    [SerializeField]
    private UILabel Title;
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

    public void Set(string title, string content)
    {
        Title.text = title;
        Content.text = content;
    }

}
