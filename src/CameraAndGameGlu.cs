/*
 * When GameController reports a new tank, reparents this object under the CameraTag child of the
 * local player's tank, with zero local position and rotation.
 */
using UnityEngine;
using game_common.net_msg;

/*
 任务1  把camera绑在 我自己的TANK的CameraTag上
*/

public class CameraAndGameGlu : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        GameController.instance.OnAddListener += new GameController.OnTankAdd(OnTankAdd);
	}
    
    public void OnTankAdd(bool isMyTank, DungeonPlayerInfo info, GameObject obj)
    {
        // Tanks of other players are ignored.
        if (isMyTank)
        {
            Transform cameraTag = obj.transform.FindChild("CameraTag");
            transform.parent = cameraTag;
            transform.localPosition = Vector3.zero;
            transform.localEulerAngles = Vector3.zero;
        }

    }
}
