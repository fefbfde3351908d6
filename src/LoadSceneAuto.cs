/*
 * Starts the shared loading panel and queued level loading as soon as this component's Start runs.
 */
using UnityEngine;

public class LoadSceneAuto : MonoBehaviour
{

    void Start()
    {
        LoadingScene.Instance.LoadSceneAuto();
    }
}
