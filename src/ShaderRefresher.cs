using UnityEngine;

/// <summary>
/// Calls GameUtil.RefreshShader once, on the object it is attached to, when it starts.
/// </summary>
public class ShaderRefresher : MonoBehaviour {
	// Use this for initialization
	void Start () {
		GameUtil.RefreshShader(this.gameObject);
	}
}
