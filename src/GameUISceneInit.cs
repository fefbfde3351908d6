/*
 * On Start, activates the assigned scene object and refreshes its shaders, then instantiates the
 * "CommonUI/GameUIScene" prefab when the pool returns one.
 */
using UnityEngine;

public class GameUISceneInit : MonoBehaviour
{
    [SerializeField]
    GameObject mScene;
    void Start()
    {
        if (mScene != null)
        {
            mScene.SetActive(true);
            GameUtil.RefreshShader(mScene);
        }
        GameObject item = PrefabPool.instance.GetPrefabByKeyName("CommonUI/GameUIScene");
        if(item != null)
        GameObject.Instantiate(item);
    }
}
