using UnityEngine;


/// <summary>
/// 公告板类
/// </summary>
public class Billboard : MonoBehaviour
{
	private Camera m_kCamera;
	// Use this for initialization
	void Start()
	{
		m_kCamera = CameraSmoothFollow.GetMainCamera();
	}
	
	// Update is called once per frame
	void Update()
	{
		transform.LookAt(m_kCamera.transform);
		// LookAt aims +Z at the camera; the half turn flips the object to face the viewer.
		transform.Rotate(0, 180, 0);
	}
}
