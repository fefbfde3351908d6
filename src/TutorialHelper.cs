/*
 * Finds the first camera tagged GameUtil.TAG_MAIN_CAMERA that is not on layer 12, or returns null
 * when none matches.
 */
using UnityEngine;

public class TutorialHelper {

    public static Camera GetMainCamera() {
        Camera[] cameras = GameObject.FindObjectsOfType<Camera>();
        foreach(Camera cam in cameras) {
            if (cam.gameObject.layer == 12) {
                continue;
            }
            if (cam.tag == GameUtil.TAG_MAIN_CAMERA) {
                return cam;
            }
        }
        return null;
    }

}
