/*
 * Base for tutorial components: Start subscribes to TutorialManager's state event and immediately
 * handles Begin, and OnDestroy unsubscribes, so overrides of either must call base.
 */
using UnityEngine;

public class TutorialMonoBehaviour : MonoBehaviour {
    protected virtual void Start() {
        TutorialManager.OnTutorialStateChange += OnTutorialStateChange;
        OnTutorialStateChange(TutorialManager.TutorialState.Begin);
    }

    protected virtual void OnDestroy() {
        TutorialManager.OnTutorialStateChange -= OnTutorialStateChange;
    }
   
    protected virtual void OnTutorialStateChange(TutorialManager.TutorialState state) {

    }

}
